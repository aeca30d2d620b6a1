/*
 * Shows the auto-compose time left and lets the player add 180 seconds, either for 5 gems or
 * through a rewarded ad. The ad result comes back on the Ads_Automatic event. Every reward also
 * reloads NodeCellBackArray's timer, so merging resumes without waiting for a new scene.
 */
using System;
using UnityEngine;


[BindPrefab(Paths.VIEW_ADS_AUTOMATIC)]
public class ViewAdsAutomatic : ViewBase
{
    private int time_Automatic;
    private TimeSpan ts;

    public override void InitBtn()
    {
        Util.Get("node/btn_close").AddListener(ClickClose);
        Util.Get("node/btn_gem").AddListener(ClickGem);
        Util.Get("node/btn_ads").AddListener(ClickAd);
    }

    public override void Enable()
    {
        UMMgr.UMEvent("video", "automatic_show");
        StartUpdate();
    }

    private void RefreshShow()
    {
        // The bar is full at 1800 seconds and is set before the decrement. For example, 600
        // seconds left fills one third while the text already reads "09:59".
        Util.Get("node/timebar").Img.fillAmount = time_Automatic / 1800f;
        time_Automatic--;
        if (time_Automatic <= 0)
        {
            time_Automatic = 0;
            // Stopping at zero ends the repeating refresh until StartUpdate runs again.
            this.CancelInvoke();
        }
        TimeSpan ts = new TimeSpan(0, 0, time_Automatic);
        Util.Get("node/tmp_time").Tmp.text = "剩余时间" + ts.ToString(@"mm\:ss");
    }

    private void ClickGem()
    {
        if (NormalSingleton<AssetMgr>.Instance.Gem >= 5)
        {
            UMMgr.UMEvent("video", "automatic_diamond");
            NormalSingleton<AssetMgr>.Instance.ChangeGem(-5);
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
        // This removes any earlier repeating refresh, so a reward while the countdown is running
        // does not start a second one.
        this.CancelInvoke();

        time_Automatic = NormalSingleton<AssetMgr>.Instance.TS_TargetAutomatic - Tool.GetCurTime();
        time_Automatic = time_Automatic < 0 ? 0 : time_Automatic;
        InvokeRepeating("RefreshShow", 0, 1f);
    }

    private void ClickAd()
    {
        // Ads are only shown while less than 1740 seconds (3600 - 1800 - 60) remain. Tapping at
        // 1740 or more does nothing.
        if (NormalSingleton<AssetMgr>.Instance.TS_TargetAutomatic - Tool.GetCurTime() < 3600 - 1800 - 60)
            AdMgr.ShowRewardAd(AdsConst.AUTOMATIC);
    }

    private void Reward()
    {
        NormalSingleton<AssetMgr>.Instance.AddAutomaticTime(180);
        // NodeCellBackArray keeps its own copy of the remaining time. It must reload it here, or
        // the added seconds would not reach the merging loop.
        MonoSingleton<NodeCellBackArray>.Instance.StartAutomaicCompose();
        StartUpdate();
    }

    private void ClickClose()
    {
        Close();
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ads_Automatic, Reward);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ads_Automatic, Reward);
    }
}
