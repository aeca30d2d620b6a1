/*
 * Seven-day sign-in view. It reads the weekly sign-in count and state from DailyMgr to mark
 * claimed days, label each day's reward and show either the claim buttons or a tip. Claiming
 * directly pays the current day's reward. The ads button plays a reward ad, and its completion
 * event, subscribed only between RegisterEvent and RemoveEvent, pays the reward doubled. After
 * paying, the state advances and the view refreshes.
 */
using UI;
using UnityEngine;

/// <summary>
/// 每日奖励页面
/// </summary>
[BindPrefab(Paths.VIEW_SIGNIN)]
public class ViewSignin : ViewBase
{
    /// <summary>
    /// One row per day: column 0 is the reward kind (0, 1 or 2) and column 1 is the amount.
    /// </summary>
    int[,] array_reward = new int[7, 2]
    {
        { 0, 1 },
        { 1, 50 },
        { 2, 6 },
        { 0, 8 },
        { 2, 10 },
        { 0, 24 },
        { 1, 120 }
    };

    public override void InitBtn()
    {      
        //注册关闭点击监听
        Util.Get("node/btn_close").AddListener(ClickClose);
        Util.Get("node/btn_claim").AddListener(ClickClaim);
        Util.Get("node/btn_ads").AddListener(ClickAds);
    }

    public override void Enable()
    {
        UMMgr.UMEvent("video", "Signin_show");

        RefreshState();
    }

    private void RefreshState()
    {
        Util.Get("node/btn_claim").SetActive(NormalSingleton<DailyMgr>.Instance.WeeklySigninState == 0);
        Util.Get("node/btn_ads").SetActive(NormalSingleton<DailyMgr>.Instance.WeeklySigninState == 0);
        Util.Get("node/tmp_tip").SetActive(NormalSingleton<DailyMgr>.Instance.WeeklySigninState != 0);

        for (int i = 0; i < 7; i++)
        {
            // A day is masked once its index is below the sign-in count; day 0 is also masked when
            // the state is 1.
            Util.Get($"node/nodePar/{i}/img_mask").SetActive(i < NormalSingleton<DailyMgr>.Instance.WeeklySigninCount ||
                                                             i == 0 && NormalSingleton<DailyMgr>.Instance
                                                                 .WeeklySigninState ==
                                                             1);
            // Kind 0 amounts read as hours of income and switch to whole days at 24 or more, so 8
            // shows as 8 hours and 24 as 1 day; other kinds show as x followed by the amount.
            Util.Get($"node/nodePar/{i}/tmp_count").Tmp.text = array_reward[i, 0] == 0
                ? array_reward[i, 1] >= 24 ? $"{array_reward[i, 1] / 24}天收益" : $"{array_reward[i, 1]}小时收益"
                : $"x{array_reward[i, 1]}";
        }
    }

    /// <summary>
    /// 领取
    /// </summary>
    private void ClickClaim()
    {
        if (NormalSingleton<DailyMgr>.Instance.WeeklySigninState == 0)
        {
            GetReward(1);
        }
    }

    /// <summary>
    /// 广告领取
    /// </summary>
    private void ClickAds()
    {
        if (NormalSingleton<DailyMgr>.Instance.WeeklySigninState == 0)
        {
            AdMgr.ShowRewardAd(AdsConst.SIGNIN);
        }
    }

    /// <summary>
    /// 关闭按钮点击回调
    /// </summary>
    private void ClickClose()
    {
        Close();
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ads_Signin, DoubleReward);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ads_Signin, DoubleReward);
    }

    private void GetReward(int rate = 1)
    {
        // The row is the weekly sign-in count, so it must be 0 to 6. Count 1 pays 50, or 100 with
        // rate 2 from the ad.
        int type = array_reward[NormalSingleton<DailyMgr>.Instance.WeeklySigninCount, 0];
        int count = array_reward[NormalSingleton<DailyMgr>.Instance.WeeklySigninCount, 1] * rate;
        Close();
        MonoSingleton<AudioMgr>.Instance.PlayAudio("reward", 1, false);
        Debug.Log($"获得奖励{type},数量：{count}");
        switch (type)
        {
            case 0:
                Debug.Log(count);
                NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_ASSET_CONFIRM, 0, false);
                NormalSingleton<UIMgr>.Instance.ViewParent.GetComponentInChildren<ViewAssetConfirm>().Init(type, count);
                break;
            case 1:
                NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_ASSET_CONFIRM, 0, false);
                NormalSingleton<UIMgr>.Instance.ViewParent.GetComponentInChildren<ViewAssetConfirm>().Init(type, count);
                break;
            case 2:
                MonoSingleton<NodeCellBackArray>.Instance.AddNoramlBox(count, 0);
                break;
        }

        // The state advances after paying, so the state-0 checks in the click handlers block a
        // second claim.
        NormalSingleton<DailyMgr>.Instance.ChangeWeeklySigninState();
        RefreshState();
    }

    private void DoubleReward()
    {
        GetReward(2);
    }
}
