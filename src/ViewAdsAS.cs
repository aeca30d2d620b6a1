/*
 * Shows the time left on the AS boost and lets the player extend it by 180 seconds, either by
 * paying 5 gems or by watching a rewarded ad. The ad reward arrives through the Ads_AS event.
 * StartUpdate reloads the remaining seconds from AssetMgr's target timestamp and restarts the
 * once-per-second countdown that RefreshShow draws.
 */
using System;
using UnityEngine;


[BindPrefab(Paths.VIEW_ADS_AS)]
public class ViewAdsAS : ViewBase
{
    private int time_AS;
    private TimeSpan ts;

    public override void InitBtn()
    {
        Util.Get("node/btn_close").AddListener(ClickClose);
        Util.Get("node/btn_gem").AddListener(ClickGem);
        Util.Get("node/btn_ads").AddListener(ClickAd);
    }

    public override void Enable()
    {
        UMMgr.UMEvent("video", "AS_Double_show");
        StartUpdate();
    }

    private void RefreshShow()
    {
        // The bar is full at 1800 seconds. It takes its value before the decrement, so for 90
        // seconds left the fill is 0.05 while the text shows "01:29".
        Util.Get("node/timebar").Img.fillAmount = time_AS / 1800f;
        time_AS--;
        if (time_AS <= 0)
        {
            time_AS = 0;
            // At zero the repeating call stops and the text settles on "00:00".
            this.CancelInvoke();
        }
        TimeSpan ts = new TimeSpan(0, 0, time_AS);
        Util.Get("node/tmp_time").Tmp.text = "剩余时间" + ts.ToString(@"mm\:ss");
    }

    private void ClickGem()
    {
        if (NormalSingleton<AssetMgr>.Instance.Gem >= 5)
        {
            UMMgr.UMEvent("video", "AS_Double_diamond");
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
        // CancelInvoke removes the earlier repeating call, so each restart leaves only one
        // countdown running. The first refresh runs at once because the delay is 0.
        this.CancelInvoke();

        time_AS = NormalSingleton<AssetMgr>.Instance.TS_TargetAS - Tool.GetCurTime();
        time_AS = time_AS < 0 ? 0 : time_AS;
        InvokeRepeating("RefreshShow", 0, 1f);
    }

    private void ClickAd()
    {
        // The ad is only offered while less than 1740 seconds (3600 - 1800 - 60) remain. Paying
        // with gems skips this check.
        if (NormalSingleton<AssetMgr>.Instance.TS_TargetAS - Tool.GetCurTime() < 3600 - 1800 - 60)
            AdMgr.ShowRewardAd(AdsConst.AS_DOUBLE);
    }

    private void Reward()
    {
        // Runs for both the gem purchase and the Ads_AS event, so both paths give the same boost
        // and 180 extra seconds.
        MonoSingleton<GameMgr>.Instance.ASUP();
        NormalSingleton<AssetMgr>.Instance.AddASTime(180);
        StartUpdate();
    }

    private void ClickClose()
    {
        Close();
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ads_AS, Reward);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ads_AS, Reward);
    }
}
