/// <summary>
/// Holds static strings, each made from one or two characters of GameConst.CHAR_SPECIAL picked by
/// fixed index.
/// </summary>
public class CharSP
{
    /// <summary>
    /// Every field is built once, when the type is initialised, so GameConst.CHAR_SPECIAL needs at
    /// least 19 entries (the highest index used is 18) before CharSP is first used.
    /// </summary>
    public static string char_yanglo =
        $"{GameConst.CHAR_SPECIAL[15]}{GameConst.CHAR_SPECIAL[17]}";

    public static string char_zuanqia =
        $"{GameConst.CHAR_SPECIAL[18]}{GameConst.CHAR_SPECIAL[16]}";

    public static string char_jine =
        $"{GameConst.CHAR_SPECIAL[5]}{GameConst.CHAR_SPECIAL[14]}";

    public static string char_xianji =
        $"{GameConst.CHAR_SPECIAL[2]}{GameConst.CHAR_SPECIAL[5]}";

    public static string char_hongba =
        $"{GameConst.CHAR_SPECIAL[1]}{GameConst.CHAR_SPECIAL[3]}";

    public static string char_tixia =
        $"{GameConst.CHAR_SPECIAL[0]}{GameConst.CHAR_SPECIAL[2]}";

    public static string char_yuan =
        $"{GameConst.CHAR_SPECIAL[4]}";

    public static string char_zhif =
        $"{GameConst.CHAR_SPECIAL[6]}{GameConst.CHAR_SPECIAL[8]}";

    public static string char_qianba =
        $"{GameConst.CHAR_SPECIAL[10]}{GameConst.CHAR_SPECIAL[9]}";

    public static string char_daozan =
        $"{GameConst.CHAR_SPECIAL[11]}{GameConst.CHAR_SPECIAL[13]}";
}
