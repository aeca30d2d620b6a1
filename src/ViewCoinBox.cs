/*
 * Offers the coin box reward. Closing the dialog or claiming gives the base amount, and watching a
 * rewarded ad gives three times as much. Each path closes the view, refreshes AssetMgr's coin box
 * count and passes the coins to the asset confirm dialog, which adds them.
 */
using UnityEngine;

[BindPrefab(Paths.VIEW_COIN_BOX)]
public class ViewCoinBox : ViewBase
{
    private double reward;
    public override void InitBtn()
    {
        Util.Get("node/btn_close").AddListener(ClickClose);
        Util.Get("node/btn_claim").AddListener(ClickClaim);
        Util.Get("node/btn_ads").AddListener(ClickAds);
    }

    public void Init(double normalCoin)
    {
        UMMgr.UMEvent("video", "coinBox_show");
        // Half of the given coins times the number of boxes. For example, 200 coins with 3 boxes
        // gives 300.
        reward = normalCoin * 0.5f * NormalSingleton<AssetMgr>.Instance.CoinBoxCount;
        Util.Get("node/tmp_count").Tmp.text = Tool.GetNumStr(reward);
    }

    private void ClickClose()
    {
        Close();
        NormalSingleton<AssetMgr>.Instance.RefreshCoinBoxCount();
        // Closing the dialog still pays the base reward, the same as the claim button.
        NormalSingleton<UIMgr>.Instance.ShowAssetConfirm(reward);
    }

    private void ClickClaim()
    {
        Close();
        NormalSingleton<AssetMgr>.Instance.RefreshCoinBoxCount();
        NormalSingleton<UIMgr>.Instance.ShowAssetConfirm(reward);
    }

    private void ClickAds()
    {
        AdMgr.ShowRewardAd(AdsConst.COIN_BOX);
    }

    private void AdReward()
    {
        Close();
        NormalSingleton<AssetMgr>.Instance.RefreshCoinBoxCount();
        Debug.Log(reward);
        // The ad path pays three times the base reward, so 300 becomes 900.
        NormalSingleton<UIMgr>.Instance.ShowAssetConfirm(reward * 3);
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ads_CinBox, AdReward);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ads_CinBox, AdReward);
    }
}
