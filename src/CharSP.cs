public class CharSP
{
    public static string char_yanglo =
        $"{DataCommon.strCharSP[15]}{DataCommon.strCharSP[17]}";

    public static string char_zuanqia =
        $"{DataCommon.strCharSP[18]}{DataCommon.strCharSP[16]}";

    public static string char_jine =
        $"{DataCommon.strCharSP[5]}{DataCommon.strCharSP[14]}";

    public static string char_xianji =
        $"{DataCommon.strCharSP[2]}{DataCommon.strCharSP[5]}";

    public static string char_hongba =
        $"{DataCommon.strCharSP[1]}{DataCommon.strCharSP[3]}";

    public static string char_tixia =
        $"{DataCommon.strCharSP[0]}{DataCommon.strCharSP[2]}";

    public static string char_yuan =
        $"{DataCommon.strCharSP[4]}";

    public static string char_zhif =
        $"{DataCommon.strCharSP[6]}{DataCommon.strCharSP[8]}";

    public static string char_qianba =
        $"{DataCommon.strCharSP[10]}{DataCommon.strCharSP[9]}";

    public static string char_daozan =
        $"{DataCommon.strCharSP[11]}{DataCommon.strCharSP[13]}";
}
