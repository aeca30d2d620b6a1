/// <summary>
/// 事件类型
/// </summary>
public enum EventType
{
    //游戏状态
    Pause,
    /// <summary>
    /// Members take implicit values from their order, starting at Pause = 0. Inserting a member
    /// shifts every later value, which matters wherever the integer value itself is stored or
    /// compared.
    /// </summary>
    GUIDE_INDEX_CHANGE,
    KillAllEnemy,
    Dragging,
    SelectCell,

    //资产
    ChangeCoin,
    ChangeGem,
    ChangeEXP,
    ChangeRank,
    ChangeMaxPlantLv,
    ChangeRed,
    ChangeRedActive,
    ChangeDiscountCardLv,
    ChangeAttackCardLv,
    ChangeAS,
    ChangeAutomatic,
    Change5xReward,
    ChangeFreeASCount,
    ChangeFreeAutomaticCount,
    ChangeFreeRewardx5Count,
    ChangeRankBoxCount,
    ChangeCoinBoxCount,

    //每日
    ChangeLuckyCount,
    ChangeFreeGemCount,
    ChangeSigninState,
    ChangTaskRedState,
    ChangeLimitedTimeGiftPackRedState,

    //金币动画
    ShowCoinAnimAtPos,
    ShowCoinAnimsAtPos,
    ShowCoinBoxAnimAtPos,

    //广告
    Ads_Lucky,
    Ads_Signin,
    Ads_ReduceRank,
    Ads_UpgradeRank,
    Ads_ValuePack,
    Ads_GiftPackNoon,
    Ads_GiftPackNight,
    Ads_Outline,
    Ads_FreeGem,
    Ads_AS,
    Ads_Automatic,
    Ads_5xReward,
    Ads_UnlockPlant,
    Ads_SuperCompose,
    Ads_CinBox,
    Ad_Red,
    Ad_ACSignin,

    //活动
    AC_LuckyAD,
    AC_LuckyCountChange,
    AC_LuckyCountByAdChange,
    AC_LuckyCountByRedChange,
    AC_LuckySelectAnim,
    AC_PhonePartCountChange,
    AC_RedPartCountChange,
    AC_SigninChange,
}
