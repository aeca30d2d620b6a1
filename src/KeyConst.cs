/// <summary>
/// 本地保存常量Key
/// </summary>
public class KeyConst
{
    /// <summary>
    /// Storage keys for DataMgr. Data is saved and found by these exact strings, so changing a
    /// value, even its spelling, leaves earlier saved data under the old key.
    /// </summary>
    public const string IS_FIRST_LOGIN = "isFristLogin";
    public const string TS_LAST_LOGIN_DAY = "ts_lastLoginDay"; //玩家上次登陆日期时间戳
    public const string GUIDE_INDEX = "guideIndex";
    public const string RANK = "rank";
    public const string EXP = "exp";
    public const string MAX_RANK = "maxRank";
    public const string COIN = "coin";
    public const string GEM = "gem";
    public const string RED = "red";
    public const string LIST_FRONT_CELL = "listFrontCell";
    public const string LIST_BACK_CELL = "listBackCell";
    public const string DIC_BUY_TIMES = "dicBuyTimes"; //佣兵购买次数记录
    public const string DISCOUNT_CARD_LV = "DiscountCardLv"; //折扣卡
    public const string ATTACK_CARD_LV = "AttackCardLv"; //攻击卡
    public const string RANK_BOX_COUNT = "rankBoxCount"; //开宝箱次数存储
    public const string FREE_AS_COUNT = "freeASCount"; //双攻宝箱免费次数
    public const string FREE_AUTOMATIC_COUNT = "freeAutomaticCount"; //自动合成免费次数
    public const string FREE_REWARDX5_COUNT = "freeRewardx5Count"; //激励x5免费次数

    /// <summary>
    /// Target timestamps for the timed boosts, named to match the FREE_AS, FREE_AUTOMATIC and
    /// FREE_REWARDX5 counts above.
    /// </summary>
    public const string TS_TARGET_AS = "tsTargetAS"; //双攻目标时间戳
    public const string TS_TARGET_AUTOMATIC = "tsTargetAutomatic"; //自动合成目标时间戳
    public const string TS_TARGET_REWARD_X5 = "tsTargetRewardx5";//激励x5目标时间戳

    public const string COIN_BOX_COUNT = "coinBoxCount";//账单宝箱次数存储

    /// <summary>
    /// Lifetime totals, kept apart from the DAILY_ counters below.
    /// </summary>
    public const string COUNT_SUM_LOGIN_DAY = "sumLoginDayCount"; //记录玩家游戏总天数
    public const string DUR_TIME = "durTime"; //记录副本总时间
    public const string COUNT_SUM_KILL = "sumKillCount"; //怪物击杀总数
    public const string COUNT_SUM_GET_DIC = "sumGetCountDic"; //佣兵收集总数记录
    public const string COUNT_ACHIEVE_CLAIMED_DIC = "achieveClaimedCountDic"; //成就领取记录
    public const string COUNT_SUM_TURNTABLE = "sumTurnTableCount";//幸运转盘总次数
    /// <summary>
    /// These three totals are read and incremented by AdMgr's SaveSum and GetSum methods.
    /// </summary>
    public const string COUNT_SUM_REWARD_ADS = "Count_rewardAd_sum";//记录使用激励广告总数
    public const string COUNT_SUM_NATIVE_ADS = "Count_nativeAd_sum";//记录使用原生广告总数
    public const string COUNT_SUM_INTER_ADS = "Count_interAd_sum";//记录使用插屏广告总数

    /**新手引导类型枚举————目前你新增类型，判断顺序要往后一位**/
    public const string GUIDE1_BUY_PLANT = "1_buy";  //新手引导第一步
    /// <summary>
    /// Each step's value begins with its step number, the same as in its constant name.
    /// </summary>
    public const string GUIDE2_DRAG_PLANT = "2_merge"; //新手引导第二步
    public const string GUIDE3_MOVE_PLANT = "3_move"; //新手引导第三步
    public const string GUIDE4_RED_SHOW = "4_redShow"; //打开教学
    public const string GUIDE5_RED_CLOSE1 = "5_redClose1"; //进入教学
    public const string GUIDE6_RED_OPEN = "6_redOpen"; //5级播放动画
    public const string GUIDE7_RED_CLOSE2 = "7_redClose2"; //7级按钮
    /// <summary>
    /// Keys for per-day counters and states: tasks, composes, ads, online time, kills, gift packs,
    /// lucky draws, free gems and reward waves.
    /// </summary>
    public const string DAILY_TASK_RATE_DIC = "dailyTaskRate";
    public const string DAILY_COUNT_COMPOSE = "dailyComposeCount";
    public const string DAILY_COUNT_AD = "dailyCountAD";
    public const string DAILY_ONLINE_TIME = "dailyOnLineTime";
    public const string DAILY_KILL = "dailyKill";
    /// <summary>
    /// The WEEKLY_SIGNIN keys differ from ActivityConst's sign-in keys, so the weekly sign-in and
    /// the activity sign-in are stored separately.
    /// </summary>
    public const string WEEKLY_SIGNIN_STATE = "weeklySigninState";
    public const string WEEKLY_SIGNIN_COUNT = "weeklySigninCount";
    public const string DAILY_GIFT_PACK_STATE_AT_NOON = "dailyGiftPackStateAtNoon";
    public const string DAILY_GIFT_PACK_STATE_AT_NIGHT = "dailyGiftPackStateAtNight";
    public const string NOVICE_GIFT_PACK_STATE = "noviceGiftPackState";
    public const string DAILY_VALUE_PACK_STATE = "daily_ValuePackState";
    /// <summary>
    /// This key differs from ActivityConst's lucky keys, so this count is stored apart from the
    /// activity wheel's counters.
    /// </summary>
    public const string DAILY_LUCKY_COUNT = "dailyLuckyCount";
    public const string DAILY_FREE_GEM_COUNT = "dailyFreeGemCount";
    public const string DAILY_REWARD_WAVE_COUNT = "dailyRewardWaveCount";

    public const string TIMER_EXIT = "timer_exit"; //完全退出的时间戳
    public const string TIMER_BACKGROUND = "timer_backGround"; //游戏退到后台的时间戳
}
