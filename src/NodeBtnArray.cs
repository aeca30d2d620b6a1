/*
 * Drives a bar of game-screen buttons. Awake looks up child objects by path, wires click handlers
 * and subscribes refresh handlers to EventCenter events, and OnDestroy removes each of those
 * subscriptions again. Start reads the asset, daily and census managers once, so badges, labels
 * and timers are right before any event fires. Each unpaused frame, Update counts down the
 * attack-speed, auto-compose, 5x reward and reward-wave timers in whole seconds, and rechecks the
 * gift pack badge every five seconds. Most timed buttons either spend a free use to start a
 * 60-second effect or open an ad view, and the coin methods fly pooled icons with DOTween
 * sequences and credit the reward when each sequence ends.
 */
using DG.Tweening;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NodeBtnArray : UIUtilBase
{
    /// <summary>
    /// ChangeFastBuyState uses index 1 when the Dragging value is 0 and index 0 for any other
    /// value, so at least two sprites must be assigned.
    /// </summary>
    public Sprite[] array_sp_fastBuy;
    /// <summary>
    /// Plant level that the fast-buy button purchases and that prices the coin box view. It is set
    /// only by RefreshFastBuyLv and never drops below 1.
    /// </summary>
    int cheapestLv = 1;

    TextMeshProUGUI tmp_time_as;
    TextMeshProUGUI tmp_time_automatic;
    TextMeshProUGUI tmp_time_rewardx5;

    /// <summary>
    /// Starting at 1 makes the first frame with time left tick at once, so the mm:ss label appears
    /// immediately instead of after a second.
    /// </summary>
    float timer_AS = 1;
    /// <summary>
    /// Seconds left in a running reward wave. StartRewardWave sets it to 60 and UpdateRewardWave
    /// counts it down.
    /// </summary>
    int time_RewardWave = 0;
    /// <summary>
    /// Seconds of boost left. It is derived from a timestamp only in the CheckTime methods and
    /// otherwise just counts down locally once per second.
    /// </summary>
    int time_Dvalue_AS = 0;

    float timer_Automatic = 1;
    int time_Dvalue_Automatic = 0;

    float timer_Rewardx5 = 1;
    int time_Dvalue_Rewardx5 = 0;

    /// <summary>
    /// Starts at 0, so the first wave tick comes after one full second.
    /// </summary>
    float timer_rewardWave = 0;

    /// <summary>
    /// Accumulates frame time toward the five-second gift pack badge recheck.
    /// </summary>
    float timer_giftPackRed = 0;

    /// <summary>
    /// The three countdown labels are cached because Update writes them every second. Every
    /// AddListener here has a matching RemoveListener in OnDestroy with the same delegate and
    /// generic arguments, and a new subscription needs one there as well.
    /// </summary>
    private void Awake()
    {
        tmp_time_as = Util.Get("btn_AS_double/tmp_time").Tmp;
        tmp_time_automatic = Util.Get("btn_automatic/tmp_time").Tmp;
        tmp_time_rewardx5 = Util.Get("btn_rewardx5/tmp_time").Tmp;
        Util.Get("btn_lucky").AddListener(ClickLucky);
        Util.Get("btn_task").AddListener(ClickTask);
        Util.Get("btn_freeGem").AddListener(ClickFreeGem);
        Util.Get("btn_signin").AddListener(ClickSignin);
        Util.Get("btn_card").AddListener(ClickCard);
        Util.Get("btn_AS_double").AddListener(ClickBtnAS);
        Util.Get("btn_fastBuy").AddListener(ClickBtnFastBuy);
        Util.Get("btn_shop").AddListener(ClickBtnShop);
        Util.Get("btn_automatic").AddListener(ClickBtnAutomatic);
        Util.Get("btn_rankBox").AddListener(ClickBtnRankBox);
        Util.Get("btn_giftPack").AddListener(ClickBtnLimitedTimeGiftPack);
        Util.Get("btn_rewardWave").AddListener(ClickBtnRewardWave);
        Util.Get("btn_rewardx5").AddListener(ClickBtnRewardx5);
        Util.Get("btn_setting").AddListener(ClickSetting);
        Util.Get("btn_coin").AddListener(ClickBtnCoin);

        EventCenter.AddListener(EventType.ChangeAS, CheckTimeAS);
        EventCenter.AddListener(EventType.ChangeAutomatic, CheckTimeAutomatic);
        EventCenter.AddListener(EventType.Change5xReward, CheckTimeRewardx5);
        EventCenter.AddListener(EventType.ChangeMaxPlantLv, RefreshFastBuyLv);
        EventCenter.AddListener(EventType.ChangeDiscountCardLv, RefreshDiscountCard);
        EventCenter.AddListener(EventType.ChangeAttackCardLv, RefreshAttackCard);
        // Dragging carries an int that ChangeFastBuyState reads: 0 gives the dragging look and 1
        // the normal look with the price.
        EventCenter.AddListener<int>(EventType.Dragging, ChangeFastBuyState);

        EventCenter.AddListener(EventType.ChangeLuckyCount, RefreshRed_Lucky);
        EventCenter.AddListener(EventType.ChangeSigninState, RefreshRed_Signin);
        EventCenter.AddListener(EventType.ChangTaskRedState, RefreshRed_Task);
        EventCenter.AddListener(EventType.ChangeFreeGemCount, RefreshRed_FreeGem);
        EventCenter.AddListener(EventType.ChangeRankBoxCount, RefreshRed_RankBox);
        EventCenter.AddListener(EventType.ChangeFreeASCount, RefreshRed_AS);
        EventCenter.AddListener(EventType.ChangeFreeAutomaticCount, RefreshRed_Automatic);
        EventCenter.AddListener(EventType.ChangeFreeRewardx5Count, RefreshRed_Rewardx5);
        EventCenter.AddListener(EventType.ChangeLimitedTimeGiftPackRedState, RefreshRed_LimitedTimeGiftPack);
        EventCenter.AddListener(EventType.ChangeCoinBoxCount, Refresh_CoinBox);
        // These three events carry a world position, then a reward, then an icon count. The
        // generic arguments must match in AddListener and RemoveListener.
        EventCenter.AddListener<Vector3>(EventType.ShowCoinBoxAnimAtPos, ShowCoinBoxAnim);
        EventCenter.AddListener<Vector3, double>(EventType.ShowCoinAnimAtPos, ShowCoinAnim);
        EventCenter.AddListener<Vector3, double, int>(EventType.ShowCoinAnimsAtPos, ShowCoinAnims);
    }
    private void OnDestroy()
    {
        EventCenter.RemoveListener(EventType.ChangeAS, CheckTimeAS);
        EventCenter.RemoveListener(EventType.ChangeAutomatic, CheckTimeAutomatic);
        EventCenter.RemoveListener(EventType.Change5xReward, CheckTimeRewardx5);
        EventCenter.RemoveListener(EventType.ChangeMaxPlantLv, RefreshFastBuyLv);
        EventCenter.RemoveListener(EventType.ChangeDiscountCardLv, RefreshDiscountCard);
        EventCenter.RemoveListener(EventType.ChangeAttackCardLv, RefreshAttackCard);
        EventCenter.RemoveListener<int>(EventType.Dragging, ChangeFastBuyState);

        EventCenter.RemoveListener(EventType.ChangeLuckyCount, RefreshRed_Lucky);
        EventCenter.RemoveListener(EventType.ChangeSigninState, RefreshRed_Signin);
        EventCenter.RemoveListener(EventType.ChangTaskRedState, RefreshRed_Task);
        EventCenter.RemoveListener(EventType.ChangeFreeGemCount, RefreshRed_FreeGem);
        EventCenter.RemoveListener(EventType.ChangeRankBoxCount, RefreshRed_RankBox);
        EventCenter.RemoveListener(EventType.ChangeFreeASCount, RefreshRed_AS);
        EventCenter.RemoveListener(EventType.ChangeFreeAutomaticCount, RefreshRed_Automatic);
        EventCenter.RemoveListener(EventType.ChangeFreeRewardx5Count, RefreshRed_Rewardx5);
        EventCenter.RemoveListener(EventType.ChangeLimitedTimeGiftPackRedState, RefreshRed_LimitedTimeGiftPack);
        EventCenter.RemoveListener(EventType.ChangeCoinBoxCount, Refresh_CoinBox);
        EventCenter.RemoveListener<Vector3>(EventType.ShowCoinBoxAnimAtPos, ShowCoinBoxAnim);
        EventCenter.RemoveListener<Vector3, double>(EventType.ShowCoinAnimAtPos, ShowCoinAnim);
        EventCenter.RemoveListener<Vector3, double, int>(EventType.ShowCoinAnimsAtPos, ShowCoinAnims);
    }

    /// <summary>
    /// EventCenter events only report changes, so every display is filled once here from manager
    /// state. ChangeFastBuyState(1) shows the normal sprite with the price. The CheckTime calls
    /// load the remaining seconds, so a boost whose target timestamp is still ahead resumes
    /// counting.
    /// </summary>
    void Start()
    {
        RefreshFastBuyLv();
        RefreshDiscountCard();
        RefreshAttackCard();
        RefreshAllRed();
        Refresh_CoinBox();
        ChangeFastBuyState(1);
        CheckTimeAS();
        CheckTimeAutomatic();
        CheckTimeRewardx5();
    }
    /// <summary>
    /// Remaining seconds equal the AssetMgr target timestamp minus Tool.GetCurTime, clamped at 0.
    /// For example, a target of 1000 with now 940 gives 60, and now 1010 gives -10, which becomes
    /// 0. It runs on ChangeAS, which re-syncs the local countdown after the target moves.
    /// </summary>
    void CheckTimeAS()
    {
        time_Dvalue_AS = NormalSingleton<AssetMgr>.Instance.TS_TargetAS - Tool.GetCurTime();
        time_Dvalue_AS = time_Dvalue_AS < 0 ? 0 : time_Dvalue_AS;
    }
    /// <summary>
    /// Same clamped difference for auto-compose, rerun on ChangeAutomatic.
    /// </summary>
    void CheckTimeAutomatic()
    {
        time_Dvalue_Automatic  = NormalSingleton<AssetMgr>.Instance.TS_TargetAutomatic - Tool.GetCurTime();
        time_Dvalue_Automatic = time_Dvalue_Automatic < 0 ? 0 : time_Dvalue_Automatic;
    }
    /// <summary>
    /// Same clamped difference for the 5x reward, rerun on Change5xReward.
    /// </summary>
    void CheckTimeRewardx5()
    {
        time_Dvalue_Rewardx5  = NormalSingleton<AssetMgr>.Instance.TS_Target5xReward - Tool.GetCurTime();
        time_Dvalue_Rewardx5 = time_Dvalue_Rewardx5 < 0 ? 0 : time_Dvalue_Rewardx5;
    }
    /// <summary>
    /// Runs each badge and label refresh once, for the initial pass from Start.
    /// </summary>
    void RefreshAllRed()
    {
        RefreshRed_Lucky();
        RefreshRed_Task();
        RefreshRed_FreeGem();
        RefreshRed_Signin();
        RefreshFastBuy();
        RefreshRed_AS();
        RefreshRed_Shop();
        RefreshRed_Automatic();
        RefreshRed_LimitedTimeGiftPack();
        RefreshRed_RankBox();
        RefreshRed_RewardWave();
        RefreshRed_Rewardx5();
    }
    void RefreshRed_Lucky()
    {
        // The badge is visible while the daily lucky count is above zero.
        Util.Get("btn_lucky/img_red").SetActive(NormalSingleton<DailyMgr>.Instance.DailyLuckyCount > 0);
    }
    void RefreshRed_Task()
    {
        // One badge covers two sources: it lights if DailyMgr reports a task or CensusMgr reports
        // an achievement. Only ChangTaskRedState reruns it.
        Util.Get("btn_task/img_red").SetActive(NormalSingleton<DailyMgr>.Instance.IsTaskRed() || NormalSingleton<CensusMgr>.Instance.IsAchieveRed());
    }
    void RefreshRed_FreeGem()
    {
        Util.Get("btn_freeGem/img_red").SetActive(NormalSingleton<DailyMgr>.Instance.DailyFreeGemCount > 0);

    }
    void RefreshRed_Signin()
    {
        // The badge shows only while the weekly sign-in state equals 0.
        Util.Get("btn_signin/img_red").SetActive(NormalSingleton<DailyMgr>.Instance.WeeklySigninState == 0);
    }
    void RefreshFastBuy()
    {
    }
    /// <summary>
    /// The two badges are mutually exclusive: img_red1 shows at zero or fewer free uses, and
    /// img_red2 shows with the count at one or more. The count text is written even while it is
    /// hidden.
    /// </summary>
    void RefreshRed_AS()
    {
        Util.Get("btn_AS_double/img_red1").SetActive(NormalSingleton<AssetMgr>.Instance.FreeASCount <= 0);
        Util.Get("btn_AS_double/img_red2").SetActive(NormalSingleton<AssetMgr>.Instance.FreeASCount > 0);
        Util.Get("btn_AS_double/img_red2/tmp_count").Tmp.text = NormalSingleton<AssetMgr>.Instance.FreeASCount.ToString();
    }
    void RefreshRed_Shop()
    {
    }
    void RefreshRed_Automatic()
    {
        Util.Get("btn_automatic/img_red1").SetActive(NormalSingleton<AssetMgr>.Instance.FreeAutomaticCount <= 0);
        Util.Get("btn_automatic/img_red2").SetActive(NormalSingleton<AssetMgr>.Instance.FreeAutomaticCount > 0);
        Util.Get("btn_automatic/img_red2/tmp_count").Tmp.text = NormalSingleton<AssetMgr>.Instance.FreeAutomaticCount.ToString();
    }
    /// <summary>
    /// The count badge is shown only when at least one rank box is held.
    /// </summary>
    void RefreshRed_RankBox()
    {
        Util.Get("btn_rankBox/img_red").SetActive(NormalSingleton<AssetMgr>.Instance.RankBoxCount > 0);
        Util.Get("btn_rankBox/img_red/tmp_count").Tmp.text = NormalSingleton<AssetMgr>.Instance.RankBoxCount.ToString();
    }
    void RefreshRed_RewardWave()
    {
        // Seconds as a TimeSpan, for example 60 gives "01:00".
        TimeSpan time = new TimeSpan(0, 0, time_RewardWave);
        // While a wave runs, the label shows the remaining time; otherwise it shows the daily wave
        // count over GameConst.MAX_REWARD_WAVE_COUNT.
        Util.Get("btn_rewardWave/tmp_count").Tmp.text = MonoSingleton<GameMgr>.Instance.IsRewardWave ?  time.ToString(@"mm\:ss") : $"({NormalSingleton<DailyMgr>.Instance.DailyRewardWaveCount}/{GameConst.MAX_REWARD_WAVE_COUNT})";
        // The button hides only when no daily count remains and no seconds are left, so during the
        // day's last wave it stays visible until the countdown reaches 0.
        if (NormalSingleton<DailyMgr>.Instance.DailyRewardWaveCount <= 0 && time_RewardWave <= 0)
        {
            Util.Get("btn_rewardWave").SetActive(false);
        }
        else
        {
            Util.Get("btn_rewardWave").SetActive(true);
        }
    }
    /// <summary>
    /// Any of four unclaimed states lights the badge. The noon and night packs count only inside
    /// their time windows, and entering a window raises no event here, which is why
    /// UpdateGiftPackRed reruns this every five seconds.
    /// </summary>
    void RefreshRed_LimitedTimeGiftPack()
    {
        bool canClaimNovice = NormalSingleton<DailyMgr>.Instance.NoviceGiftPackState == 0;
        bool canClaimValuePack = NormalSingleton<DailyMgr>.Instance.DailyValuePackState == 0;
        bool canClaimNoon = NormalSingleton<DailyMgr>.Instance.DailyGiftPackStateAtNoon == 0 && NormalSingleton<DailyMgr>.Instance.IsNoon();
        bool canClaimNight = NormalSingleton<DailyMgr>.Instance.DailyGiftPackStateAtNight == 0 && NormalSingleton<DailyMgr>.Instance.IsNight();
        Util.Get("btn_giftPack/img_red").SetActive(canClaimNovice || canClaimValuePack || canClaimNoon || canClaimNight);
    }
    void RefreshRed_Rewardx5()
    {
        Util.Get("btn_rewardx5/img_red1").SetActive(NormalSingleton<AssetMgr>.Instance.FreeRewardx5Count <= 0);
        Util.Get("btn_rewardx5/img_red2").SetActive(NormalSingleton<AssetMgr>.Instance.FreeRewardx5Count > 0);
        Util.Get("btn_rewardx5/img_red2/tmp_count").Tmp.text = NormalSingleton<AssetMgr>.Instance.FreeRewardx5Count.ToString();
    }
    /// <summary>
    /// The button hides when no boxes are held. A count of 6 or more shows a fixed text instead of
    /// the count, and 3 shows "x3".
    /// </summary>
    void Refresh_CoinBox()
    {
        Util.Get("btn_coin").SetActive(NormalSingleton<AssetMgr>.Instance.CoinBoxCount > 0);
        Util.Get("btn_coin/tmp_count").Tmp.text = NormalSingleton<AssetMgr>.Instance.CoinBoxCount >= 6 ? "已满" :$"x{NormalSingleton<AssetMgr>.Instance.CoinBoxCount}";
    }
    void ClickSetting()
    {
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_SETTING, 0, false);
    }
    void ClickLucky()
    {
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_LUCKY, 0, false);
    }
    void ClickTask()
    {
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_TASK, 0, false);
    }
    /// <summary>
    /// The ad view opens only while free gem uses remain; otherwise a tip is shown.
    /// </summary>
    void ClickFreeGem()
    {
        if (NormalSingleton<DailyMgr>.Instance.DailyFreeGemCount > 0)
        {
            NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_ADS_FREE_GEM, 0, false);
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.ShowTip("今日次数已用尽",true);
        }
    }
    void ClickSignin()
    {
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_SIGNIN, 0, false);
    }
    /// <summary>
    /// Opens the shop and then selects tab 1 on the ViewShop found under UIMgr.ViewParent. This
    /// relies on Show having placed the view there by the time it returns, the same as ClickBtnShop
    /// does with tab 0.
    /// </summary>
    void ClickCard()
    {
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_SHOP, 0, false);
        NormalSingleton<UIMgr>.Instance.ViewParent.GetComponentInChildren<ViewShop>().ShowType(1);
    }
    //免费攻速X2
    void ClickBtnAS()
    {
        // A free use is consumed, attack speed is raised at once and 60 seconds are added. The
        // countdown shown here only changes when CheckTimeAS runs on ChangeAS.
        if (NormalSingleton<AssetMgr>.Instance.FreeASCount > 0)
        {
            NormalSingleton<AssetMgr>.Instance.ConsumeFreeASCount();
            MonoSingleton<GameMgr>.Instance.ASUP();
            NormalSingleton<AssetMgr>.Instance.AddASTime(60);
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_ADS_AS, 0, false);
        }
    }
    //快速购买
    void ClickBtnFastBuy()
    {
        int guideIndex = NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.GUIDE_INDEX);
        // Pressing fast buy at guide index 0, 1, 4 or 5 advances the index by one (for example 1
        // becomes 2) and broadcasts GUIDE_INDEX_CHANGE. Any other index leaves the guide
        // untouched.
        if (guideIndex == 0 || guideIndex == 1 || guideIndex == 4 || guideIndex == 5)
        {
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.GUIDE_INDEX, guideIndex + 1);
            EventCenter.Broadcast(EventType.GUIDE_INDEX_CHANGE);
        }
        // Buys the level chosen by the last refresh, then picks the level again and redraws the
        // label.
        MonoSingleton<NodeCellBackArray>.Instance.BuyPlant(cheapestLv);
        RefreshFastBuyLv();
    }

    /// <summary>
    /// Searches levels from max(curMax-8, 1) through curMax-5 for the lowest average price. The
    /// comparison is strict, so ties keep the lower level. With curMax 12 it checks levels 4 to 7.
    /// With curMax 3 the start is 1 and the end is -2, so the loop never runs and cheapestLv stays
    /// 1.
    /// </summary>
    void RefreshFastBuyLv()
    {
        int curMax = NormalSingleton<CensusMgr>.Instance.CurMaxPlantLv;
        cheapestLv = curMax - 8 > 0?curMax - 8 : 1;
        double cheapestMoney = NormalSingleton<AssetMgr>.Instance.GetAveragePriceByLv(cheapestLv);
        for (int i = curMax - 8 > 0? curMax - 8 : 1;i <= curMax - 5; i++)
        {
            double tempPrice = NormalSingleton<AssetMgr>.Instance.GetAveragePriceByLv(i);
            if (tempPrice < cheapestMoney)
            {
                cheapestMoney = tempPrice;
                cheapestLv = i;
            }
        }
        // The label shows GetPriceByLv for the chosen level, not the average price used to choose
        // it. The icon is loaded from Paths.UI_Plant followed by the level number.
        Util.Get("btn_fastBuy/tmp_desc").Tmp.text = Tool.GetNumStr(NormalSingleton<AssetMgr>.Instance.GetPriceByLv(cheapestLv));
        Util.Get("btn_fastBuy/tmp_desc/img_cur").SetSprite(NormalSingleton<LoadMgr>.Instance.LoadImage(Paths.UI_Plant + cheapestLv), true);
    }
    /// <summary>
    /// A value of 0 selects the alternate sprite and hides the price. The price is shown only for
    /// exactly 1, and any other value still uses sprite 0.
    /// </summary>
    void ChangeFastBuyState(int type)
    {
        Util.Get("btn_fastBuy").SetSprite(type == 0 ? array_sp_fastBuy[1] : array_sp_fastBuy[0], true);
        Util.Get("btn_fastBuy/tmp_desc").SetActive(type == 1);
    }

    #region 商店
    void ClickBtnShop()
    {
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_SHOP, 0, false);
        NormalSingleton<UIMgr>.Instance.ViewParent.GetComponentInChildren<ViewShop>().ShowType(0);
    }
    #endregion

    #region 自动合成
    void ClickBtnAutomatic()
    {
        // A free use is consumed, 60 seconds are added and auto-compose starts on
        // NodeCellBackArray. With no free uses, the ad view opens.
        if(NormalSingleton<AssetMgr>.Instance.FreeAutomaticCount > 0)
        {
            NormalSingleton<AssetMgr>.Instance.ConsumeFreeAutomaticCount();
            NormalSingleton<AssetMgr>.Instance.AddAutomaticTime(60);
            MonoSingleton<NodeCellBackArray>.Instance.StartAutomaicCompose();
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_ADS_AUTOMATIC, 0, false);
        }

    }
    #endregion

    #region 5倍爆分
    void ClickBtnRewardx5()
    {
        // A free use is consumed, 60 seconds are added and GameMgr switches to 5x reward. With no
        // free uses, the ad view opens.
        if (NormalSingleton<AssetMgr>.Instance.FreeRewardx5Count > 0)
        {
            NormalSingleton<AssetMgr>.Instance.ConsumeFreeRewardx5Count();
            NormalSingleton<AssetMgr>.Instance.AddRewardx5Time(60);
            MonoSingleton<GameMgr>.Instance.Rewardx5();
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_ADS_REWARDX5, 0, false);
        }
    }
    #endregion

    #region 稀有抽选奖励区
    void ClickBtnRankBox()
    {
        if(NormalSingleton<AssetMgr>.Instance.RankBoxCount > 0)
        {
            NormalSingleton<AssetMgr>.Instance.ConsumeRankBoxCount();
            // The integer overload of Random.Range excludes the maximum, so rewardType is 2, 3 or
            // 4. It is shown with an amount of 1.
            int rewardType = UnityEngine.Random.Range(2,5);
            NormalSingleton<UIMgr>.Instance.ShowAssetConfirm(rewardType,1);
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.ShowTip("暂无宝箱",true);
        }

    }
    #endregion

    #region 限时礼包
    void ClickBtnLimitedTimeGiftPack()
    {
        NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_LIMITED_TIME_GIFT_PACK, 0, false);
    }
    #endregion

    #region 金币尸潮
    /// <summary>
    /// A wave needs a daily count and no wave already running. Starting one spends a count, plays a
    /// sound, broadcasts KillAllEnemy and then calls StartRewardWave. If a wave is running while
    /// counts remain, the press only logs.
    /// </summary>
    void ClickBtnRewardWave()
    {
        if(NormalSingleton<DailyMgr>.Instance.DailyRewardWaveCount > 0)
        {
            if (MonoSingleton<GameMgr>.Instance.IsRewardWave)
            {
                Debug.Log("金币尸潮正在进行");
            }
            else
            {
                NormalSingleton<DailyMgr>.Instance.ChangeDailyRewardWaveCount();
                MonoSingleton<AudioMgr>.Instance.PlayAudio("death", 1, false);
                EventCenter.Broadcast(EventType.KillAllEnemy);
                StartRewardWave();
            }
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.ShowTip("今日次数已用尽",true);
        }

    }

    void ClickBtnCoin()
    {
        // The view is initialized with the price of cheapestLv, so its value follows the last
        // RefreshFastBuyLv. With no boxes, the press does nothing.
        if (NormalSingleton<AssetMgr>.Instance.CoinBoxCount > 0)
        {
            NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_COIN_BOX, 0, false);
            NormalSingleton<UIMgr>.Instance.ViewParent.GetComponentInChildren<ViewCoinBox>().Init(NormalSingleton<AssetMgr>.Instance.GetPriceByLv(cheapestLv));
        }
    }
    /// <summary>
    /// Sets the GameMgr flag, has AssetMgr refresh the wave coin amount and loads 60 seconds. The
    /// label is refreshed now rather than after the first tick.
    /// </summary>
    void StartRewardWave()
    {
        MonoSingleton<GameMgr>.Instance.IsRewardWave = true;
        NormalSingleton<AssetMgr>.Instance.RefreshRewardWaveCoin();
        time_RewardWave = 60;
        RefreshRed_RewardWave();
    }
    /// <summary>
    /// Counts only while the GameMgr flag is set. At zero it clears the flag, clears enemies again
    /// and shows the Coin_RewardWave amount. The refresh that follows switches the label back to
    /// the daily count and may hide the button.
    /// </summary>
    void UpdateRewardWave()
    {
        if (MonoSingleton<GameMgr>.Instance.IsRewardWave)
        {
            timer_rewardWave += Time.deltaTime;
            if (timer_rewardWave >= 1)
            {
                timer_rewardWave = 0;
                time_RewardWave--;
                if (time_RewardWave <= 0)
                {
                    MonoSingleton<GameMgr>.Instance.IsRewardWave = false;
                    MonoSingleton<AudioMgr>.Instance.PlayAudio("death", 1, false);
                    EventCenter.Broadcast(EventType.KillAllEnemy);
                    NormalSingleton<UIMgr>.Instance.ShowAssetConfirm(NormalSingleton<AssetMgr>.Instance.Coin_RewardWave);
                }
                RefreshRed_RewardWave();
            }
        }
    }
    #endregion

    /// <summary>
    /// The timer resets to 0 rather than subtracting 5, so the leftover fraction is dropped and
    /// each period runs slightly over five seconds.
    /// </summary>
    void UpdateGiftPackRed()
    {
        timer_giftPackRed += Time.deltaTime;
        if (timer_giftPackRed >= 5)
        {
            timer_giftPackRed = 0;
            RefreshRed_LimitedTimeGiftPack();
        }
    }

    /// <summary>
    /// While seconds remain, each whole second reapplies ASUP if AS has fallen back to 1,
    /// decrements the count and writes mm:ss. Reaching zero restores the idle label and calls
    /// AsDown. With no time left, any AS above 1 is lowered and the label reset.
    /// </summary>
    void UpdateAS()
    {
        if (time_Dvalue_AS > 0)
        {
            timer_AS += Time.deltaTime;
            if (timer_AS >= 1)
            {
                if (MonoSingleton<GameMgr>.Instance.AS == 1)
                {
                    MonoSingleton<GameMgr>.Instance.ASUP();
                }
                timer_AS = 0;
                time_Dvalue_AS--;
                if (time_Dvalue_AS > 0)
                {
                    // Minutes and seconds are zero-padded by hand. For example, 124 seconds gives
                    // "02:04", and minutes of 100 or more are written in full.
                    tmp_time_as.text = $"{(time_Dvalue_AS / 60 >= 10 ? (time_Dvalue_AS / 60).ToString() : $"0{(time_Dvalue_AS / 60)}")}:{(time_Dvalue_AS % 60 >= 10 ?  (time_Dvalue_AS % 60).ToString() : $"0{(time_Dvalue_AS % 60)}")}";
                }
                else
                {
                    tmp_time_as.text = "攻速x2";
                    MonoSingleton<GameMgr>.Instance.AsDown();
                }
            }
        }
        else
        {
            if (MonoSingleton<GameMgr>.Instance.AS > 1)
            {
                tmp_time_as.text = "攻速x2";
                MonoSingleton<GameMgr>.Instance.AsDown();
            }
        }

    }
    /// <summary>
    /// Same countdown as UpdateAS with no GameMgr call. The idle branch writes the label only when
    /// it differs from the idle text.
    /// </summary>
    void UpdateAutomatic()
    {
        if (time_Dvalue_Automatic > 0)
        {
            timer_Automatic += Time.deltaTime;
            if (timer_Automatic >= 1)
            {
                timer_Automatic = 0;
                time_Dvalue_Automatic--;
                if (time_Dvalue_Automatic > 0)
                {
                    tmp_time_automatic.text = $"{(time_Dvalue_Automatic / 60 >= 10 ? (time_Dvalue_Automatic / 60).ToString() : $"0{(time_Dvalue_Automatic / 60)}")}:{(time_Dvalue_Automatic % 60 >= 10 ? (time_Dvalue_Automatic % 60).ToString() : $"0{(time_Dvalue_Automatic % 60)}")}";
                }
                else
                {
                    tmp_time_automatic.text = "自动合成";
                }
            }
        }
        else
        {
            if(tmp_time_automatic.text !=  "自动合成")
            {
                tmp_time_automatic.text = "自动合成";
            }
        }

    }
    /// <summary>
    /// Same shape as UpdateAS: each second reapplies Rewardx5 if RewardRatio is back to 1, and
    /// reaching zero restores the idle label and calls RewardNormal.
    /// </summary>
    void UpdateRewardx5()
    {
        if (time_Dvalue_Rewardx5 > 0)
        {
            timer_Rewardx5 += Time.deltaTime;
            if (timer_Rewardx5 >= 1)
            {
                if(MonoSingleton<GameMgr>.Instance.RewardRatio == 1)
                {
                    MonoSingleton<GameMgr>.Instance.Rewardx5();
                }
                timer_Rewardx5 = 0;
                time_Dvalue_Rewardx5--;
                if (time_Dvalue_Rewardx5 > 0)
                {
                    tmp_time_rewardx5.text = $"{(time_Dvalue_Rewardx5 / 60 >= 10 ? (time_Dvalue_Rewardx5 / 60).ToString() : $"0{(time_Dvalue_Rewardx5 / 60)}")}:{(time_Dvalue_Rewardx5 % 60 >= 10 ? (time_Dvalue_Rewardx5 % 60).ToString() : $"0{(time_Dvalue_Rewardx5 % 60)}")}";
                }
                else
                {
                    tmp_time_rewardx5.text = "收益x5";
                    MonoSingleton<GameMgr>.Instance.RewardNormal();
                }
            }
        }
        else
        {
            // The label text doubles as the state flag: RewardNormal runs only while the label
            // differs from the idle text, so that text must match the one set when the countdown ends
            // and in the prefab, or a mismatch calls RewardNormal on the first idle frame.
            if(tmp_time_rewardx5.text != "收益x5")
            {
                tmp_time_rewardx5.text = "收益x5";
                MonoSingleton<GameMgr>.Instance.RewardNormal();
            }
        }
    }
    /// <summary>
    /// While paused, all countdowns here freeze. The local second counts are not re-derived from
    /// the AssetMgr timestamps until the matching Change event reruns a CheckTime method.
    /// </summary>
    void Update()
    {
        if (MonoSingleton<GameMgr>.Instance.Pause)
        {
            return;
        }
        UpdateAS();
        UpdateAutomatic();
        UpdateRewardx5();
        UpdateRewardWave();
        UpdateGiftPackRed();
    }

    #region 货币技能
    /// <summary>
    /// Level 0 shows a fixed 0% label. Otherwise the label uses entry level-1 of card table "1":
    /// the first three characters of its name plus rate times 100, so a rate of 0.5 shows 50%.
    /// Substring(0,3) needs a name of at least three characters. The fast-buy label is refreshed
    /// afterwards as well.
    /// </summary>
    void RefreshDiscountCard()
    {
        if (NormalSingleton<AssetMgr>.Instance.DiscountCardLv == 0)
        {
            Util.Get("btn_card/text_discountCard").Tmp.text =$"打折卡(0%)";
        }
        else
        {
            DataCard data = NormalSingleton<ConfigDataMgr>.Instance.dic_dataCards["1"][NormalSingleton<AssetMgr>.Instance.DiscountCardLv - 1];
            Util.Get("btn_card/text_discountCard").Tmp.text = $"{data.name.Substring(0,3)}({data.rate * 100f}%)";
        }
        RefreshFastBuyLv();
    }
    /// <summary>
    /// Same as RefreshDiscountCard but with card table "2" and no fast-buy refresh.
    /// </summary>
    void RefreshAttackCard()
    {
        if (NormalSingleton<AssetMgr>.Instance.AttackCardLv == 0)
        {
            Util.Get("btn_card/text_attackCard").Tmp.text =$"强化卡(0%)";
        }
        else
        {
            DataCard data = NormalSingleton<ConfigDataMgr>.Instance.dic_dataCards["2"][NormalSingleton<AssetMgr>.Instance.AttackCardLv - 1];
            Util.Get("btn_card/text_attackCard").Tmp.text = $"{data.name.Substring(0,3)}({data.rate * 100f}%)";
        }

    }

    /// <summary>
    /// The world position is converted into coinBoxPar local space. A pooled icon grows from 0 to
    /// full size in 0.2 s and then flies to btn_coin in 0.6 s. Only then is a box added, the button
    /// refreshed and the icon returned to the pool.
    /// </summary>
    void ShowCoinBoxAnim(Vector3 pos)
    {
        Vector2 uipos = Util.Get("coinBoxPar").Trans.InverseTransformPoint(pos);
        Debug.Log(uipos);
        var go = NormalSingleton<PoolMgr>.Instance.OutPool(Paths.POOL_COIN_BOX, Util.Get("coinBoxPar").Trans);
        go.transform.localScale = Vector3.zero;
        go.transform.localPosition = new Vector3(uipos.x, uipos.y, 0);
        Sequence s = DOTween.Sequence();
        s.Append(go.transform.DOScale(Vector3.one, 0.2f));
        s.Append(go.transform.DOMove(Util.Get("btn_coin").Trans.position, 0.6f));
        s.AppendCallback(() =>
        {
            NormalSingleton<AssetMgr>.Instance.AddCoinBoxCount();
            Refresh_CoinBox();
           NormalSingleton<PoolMgr>.Instance.JoinPool(go, Util.Get("coinBoxPar").Trans);
        });
    }

    /// <summary>
    /// Same flight as ShowCoinBoxAnim at half scale, aimed at coin_target. The whole reward is
    /// credited when the icon arrives.
    /// </summary>
    void ShowCoinAnim(Vector3 pos, double reward)
    {
        Vector2 uipos = Util.Get("coinBoxPar").Trans.InverseTransformPoint(pos);
        var go = NormalSingleton<PoolMgr>.Instance.OutPool(Paths.POOL_COIN_BOX, Util.Get("coinBoxPar").Trans);
        go.transform.localScale = Vector3.zero;
        go.transform.localPosition = new Vector3(uipos.x, uipos.y, 0);
        Sequence s = DOTween.Sequence();
        s.Append(go.transform.DOScale(Vector3.one * 0.5f, 0.2f));
        s.Append(go.transform.DOMove(Util.Get("coin_target").Trans.position, 0.6f));
        s.AppendCallback(() =>
        {
            NormalSingleton<AssetMgr>.Instance.ChangeCoin(reward);
             NormalSingleton<PoolMgr>.Instance.JoinPool(go, Util.Get("coinBoxPar").Trans);
        });
    }
    /// <summary>
    /// Spawns count icons at random offsets of -150 to 149 on x and -100 to 99 on y, because the
    /// integer Range excludes the maximum. Each credits reward divided by count on arrival, so 1000
    /// over 10 icons gives 100 each and the total equals reward. A count of 0 spawns and credits
    /// nothing.
    /// </summary>
    void ShowCoinAnims(Vector3 pos,double reward,int count = 10)
    {
        Vector2 uipos = Util.Get("coinBoxPar").Trans.InverseTransformPoint(pos);
        MonoSingleton<AudioMgr>.Instance.PlayAudio("claimsuns", 1, false);
        for (int i = 0; i < count; i ++)
        {
            var go = NormalSingleton<PoolMgr>.Instance.OutPool(Paths.POOL_COIN_BOX, Util.Get("coinBoxPar").Trans);
            go.transform.localScale = Vector3.zero;
            int randomx = UnityEngine.Random.Range(-150,150);
            int randomy = UnityEngine.Random.Range(-100,100);
            go.transform.localPosition = new Vector3(uipos.x + randomx, uipos.y + randomy,  0);
            Sequence s = DOTween.Sequence();
            s.Append(go.transform.DOScale(Vector3.one * 0.8f, 0.2f));
            s.Append(go.transform.DOScale(Vector3.one * 0.5f, 0.6f));
            // Inserted at 0.2 s, the move runs alongside the shrink from 0.8 to 0.5, so each icon
            // finishes after 0.8 s.
            s.Insert(0.2f, go.transform.DOMove(Util.Get("coin_target").Trans.position, 0.6f));
            s.AppendCallback(() =>
            {
                NormalSingleton<AssetMgr>.Instance.ChangeCoin(reward / count);
                 NormalSingleton<PoolMgr>.Instance.JoinPool(go, Util.Get("coinBoxPar").Trans);
            });
        }

    }
    #endregion
}
