/*
 * Lets the player watch a rewarded ad for 5 gems, up to GameConst.MAX_FREE_GEM_COUNT times a day.
 * The count of ads left comes from DailyMgr. Each Ads_FreeGem event updates that count, then
 * closes the view or redraws it, and opens the asset confirm with type 1 and the gem amount.
 */
using UnityEngine;

[BindPrefab(Paths.VIEW_ADS_FREE_GEM)]
public class ViewAdsFreeGem : ViewBase
{
    private int reward = 5;

    public override void InitBtn()
    {
        Util.Get("node/btn_close").AddListener(Close);
        Util.Get("node/btn_ads").AddListener(ClickAd);
    }

    public override void Enable()
    {
        UMMgr.UMEvent("video", "freeGem_show");
        RefreshShow();
    }

    private void RefreshShow()
    {
        Util.Get("node/img_icon/tmp_count").Tmp.text = string.Format("x{0}", reward);
        // DailyFreeGemCount holds the ads left, so the number claimed is the maximum minus that.
        // For example, a maximum of 5 with 2 left reads "2/5".
        Util.Get("node/tmp_tip").Tmp.text = string.Format("当天已领{0}/{1}次", GameConst.MAX_FREE_GEM_COUNT - NormalSingleton<DailyMgr>.Instance.DailyFreeGemCount, GameConst.MAX_FREE_GEM_COUNT);
    }

    private void ClickAd()
    {
        if (NormalSingleton<DailyMgr>.Instance.DailyFreeGemCount > 0)
        {
            AdMgr.ShowRewardAd(AdsConst.FREE_GEM);
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.ShowTip("今日次数已用尽");
        }
    }

    private void RewardAd()
    {
        NormalSingleton<DailyMgr>.Instance.ChangeDailyFreeGemCount();

        // Once no ads are left the view closes instead of redrawing. The confirm below opens in
        // both cases.
        if (NormalSingleton<DailyMgr>.Instance.DailyFreeGemCount <= 0)
        {
            Close();
        }
        else
        {
            RefreshShow();
        }
        NormalSingleton<UIMgr>.Instance.ShowAssetConfirm(1, reward);
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ads_FreeGem, RewardAd);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ads_FreeGem, RewardAd);
    }
}
