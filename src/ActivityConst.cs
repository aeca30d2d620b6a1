/// <summary>
/// 保存活动相关常量
/// </summary>
public class ActivityConst
{

    public const string PATH_VIEW_GET_PHONE = "Prefab/View/Activity/ViewGetPhone";
    public const string PATH_VIEW_AC_INFO = "Prefab/View/Activity/ViewACInfo";
    public const string NODE_LUCKY_CELL_AC = "Prefab/View/Activity/NodeLuckyCellAC";
    public const string NODE_CELL_SIGNIN = "Prefab/View/Activity/NodeCellSignin";

    /// <summary>
    /// Save keys that ActivityMgr reads and writes through DataMgr.
    /// </summary>
    public const string AC_PHONE_COUNT = "phonePartCount";//手机碎片
    public const string AC_RED_PART_COUNT = "redPartCount";//红包碎片
    public const string AC_LUCKY_COUNT = "acLuckyCount";//幸运抽取次数
    public const string AC_Lucky_COUNT_BY_AD = "acLuckyCountByAd";//看广告获取的抽取次数
    public const string DAILY_RED_COUNT = "todayRedCount"; //看红包次数
    public const string AC_SIGNIN_COUNT = "acSigninCount";//签到次数
    public const string AC_SIGNIN_STATE = "acSigninState"; //签到状态
    public const string LUCKY_REWARD_PHONE = "luckyRewardPhone"; //幸运转盘手机类随机池
    public const string LUCKY_REWARD_RED = "luckyRewardRED"; //幸运转盘红包类随机池

    public const string SUM_LUCKY_PHONE_TIMES = "sum_lucky_getphone_times";//幸运转盘获得的手机视碎片类型次数
    public const string SUM_LUCKY_RED_TIMES = "sum_lucky_getRed_times";//幸运转盘获得的红包视碎片类型次数
    public const string TODAY_LUCKY_TIMES = "todayLuckyTimesAc";//已经抽取的次数
}
