/*
 * Holds compile-time game settings: the design resolution, build mode, combat and timer tunings,
 * suffixes for large-number display, and short strings built at class initialisation from
 * characters of CHAR_SPECIAL.
 */
using UnityEngine;

public enum GameState
{
    Dev, // 开发模式
    Rel //发布模式
}
/// <summary>
/// 游戏常量
/// </summary>
public class GameConst
{
    public const int DESIGN_WIDTH = 750;
    public const int DESIGN_HEIGHT = 1334;
    //游戏模式
    public const GameState GAMESTATE = GameState.Rel;
    //公司渠道ID
    public const int COMPANY_LOCAL_ID = 10011;
    //版本号
    public const string VERSION = "1.0.3";

    public const int RARIO_ASPD = 2;
    public const int RATIO_ATK = 1;
    public const int MS_MONSTER = 5;
    public const int MAX_DEFENDER = 50;
    public const int TIME_AUTOMATIC_COMPOSE = 180;
    public const int TIME_CD_DROPBOX = 30;
    public const int MAX_LUCKY_COUNT = 5;
    public const int MAX_FREE_GEM_COUNT = 5;
    public const int MAX_REWARD_WAVE_COUNT = 3;
    public const float FLY_CD = 100; //传送CD
    public const float SUPER_COMPOSE_CD = 60;//超级合金CD
    /// <summary>
    /// Suffixes by index. Entry 0 is empty, giving no suffix.
    /// </summary>
    public static readonly string[] BINGINT_UNITS = new string[]{
        "", "K", "M", "B", "T", "aa", "bb", "cc", "dd", "ee", "ff", "gg", "hh", "ii",
        "jj", "kk", "ll", "mm", "nn", "oo", "pp","qq","rr","ss","tt","uu",
        "vv","ww","xx","yy","zz"
    };
    public const string CHAR_SPECIAL = "提红现包元金支账付包钱到零账额养钱龙赚";
    //定义红字数据  
    public static string RED_xianjin = string.Format("{0}{1}", CHAR_SPECIAL[2], CHAR_SPECIAL[5]);
    /// <summary>
    /// Each RED_ string joins two CHAR_SPECIAL characters picked by zero-based index; this one uses
    /// indices 1 and 3. Editing CHAR_SPECIAL changes all six strings.
    /// </summary>
    public static string RED_hongbao = string.Format("{0}{1}", CHAR_SPECIAL[1], CHAR_SPECIAL[3]);
    public static string RED_zhifu = string.Format("{0}{1}", CHAR_SPECIAL[6], CHAR_SPECIAL[8]);
    public static string RED_daozhang = string.Format("{0}{1}", CHAR_SPECIAL[11], CHAR_SPECIAL[7]);
    public static string RED_zhuanqian = string.Format("{0}{1}", CHAR_SPECIAL[18], CHAR_SPECIAL[16]);
    public static string RED_tixian = string.Format("{0}{1}", CHAR_SPECIAL[0], CHAR_SPECIAL[2]);


}
