/// <summary>
/// 广告相关常量
/// </summary>
public class AdsConst
{
    /// <summary>
    /// Placement names passed to AdMgr.ShowRewardAd. Each must stay distinct because
    /// RewardAdCallBack switches on them, and each also forms the analytics event names ending in
    /// "_click" and "_finish".
    /// </summary>
    public const string LUCKY = "Lucky";
    public const string SIGNIN = "Signin";
    public const string VALUE_PACK = "ValuePack";
    public const string REDUCE_RANK = "Reduce_rank";
    public const string UPGRADE_RANK = "Upgrade_rank";
    public const string GIFT_PACK_NOON = "GiftPackNoon";
    public const string GIFT_PACK_NIGHT = "GiftPackNight";
    public const string OUTLINE = "outline";
    public const string FREE_GEM = "freeGem";
    public const string AS_DOUBLE = "AS_Double";
    public const string AUTOMATIC = "automatic";
    public const string REWARD_X5 = "rewardx5";
    public const string UNLOCK_PLANT = "unlockPlant";
    public const string SUPER_COMPOSE = "superCompose";
    public const string COIN_BOX = "coinBox";
    /// <summary>
    /// RED and AC_GetLuckyCountByAd also change ActivityMgr counters in the callback.
    /// </summary>
    public const string RED = "Red";
    public const string AC_Signin = "AC_Signin";
    public const string AC_GetLuckyCountByAd = "AC_GetLuckyCountByAd";
    public const string AC_LuckyAD = "AC_LuckyAD";
}
