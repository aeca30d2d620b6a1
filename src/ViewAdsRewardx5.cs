/*
 * Shows the time left on the 5x reward boost and adds 180 seconds either for 5 gems or after a
 * rewarded ad reported by the Ads_5xReward event. Each reward also calls GameMgr.Rewardx5. The
 * countdown is reloaded from AssetMgr's TS_Target5xReward and then redrawn once a second.
 */
using System;
using UnityEngine;


[BindPrefab(Paths.VIEW_ADS_REWARDX5)]
public class ViewAdsRewardx5 : ViewBase
{
    private int time_Rewardx5;
    private TimeSpan ts;

    public override void InitBtn()
    {
        Util.Get("node/btn_close").AddListener(ClickClose);
        Util.Get("node/btn_gem").AddListener(ClickGem);
        Util.Get("node/btn_ads").AddListener(ClickAd);
    }

    public override void Enable()
    {
        UMMgr.UMEvent("video", "rewardx5_show");
        StartUpdate();
    }

    private void RefreshShow()
    {
        // The bar is full at 1800 seconds and is drawn before the decrement. For example, 1800
        // seconds left shows a full bar and "29:59".
        Util.Get("node/timebar").Img.fillAmount = time_Rewardx5 / 1800f;
        time_Rewardx5--;
        if (time_Rewardx5 <= 0)
        {
            time_Rewardx5 = 0;
            // At zero the repeating refresh stops, so the time never shows below "00:00".
            this.CancelInvoke();
        }
        TimeSpan ts = new TimeSpan(0, 0, time_Rewardx5);
        Util.Get("node/tmp_time").Tmp.text = "剩余时间" + ts.ToString(@"mm\:ss");
    }

    private void ClickGem()
    {
        if (NormalSingleton<AssetMgr>.Instance.Gem >= 5)
        {
            NormalSingleton<AssetMgr>.Instance.ChangeGem(-5);
            UMMgr.UMEvent("video", "rewardx5_diamond");
            Reward();
            StartUpdate();
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.ShowTip("钻石不足");
        }
    }

    private void StartUpdate()
    {
        // Cancelling first keeps only one countdown running when StartUpdate is called again after
        // a reward.
        this.CancelInvoke();

        time_Rewardx5 = NormalSingleton<AssetMgr>.Instance.TS_Target5xReward - Tool.GetCurTime();
        time_Rewardx5 = time_Rewardx5 < 0 ? 0 : time_Rewardx5;
        InvokeRepeating("RefreshShow", 0, 1f);
    }

    private void ClickAd()
    {
        // The ad only plays while less than 1740 seconds (3600 - 1800 - 60) remain. The gem button
        // has no such check.
        if (NormalSingleton<AssetMgr>.Instance.TS_Target5xReward - Tool.GetCurTime() < 3600 - 1800 - 60)
            AdMgr.ShowRewardAd(AdsConst.REWARD_X5);
    }

    /// <summary>
    /// Used by both the gem button and the ad event, so both give the same boost and the same 180
    /// seconds.
    /// </summary>
    private void Reward()
    {
        MonoSingleton<GameMgr>.Instance.Rewardx5();
        NormalSingleton<AssetMgr>.Instance.AddRewardx5Time(180);
        StartUpdate();
    }

    private void ClickClose()
    {
        Close();
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ads_5xReward, Reward);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ads_5xReward, Reward);
    }
}
