/*
 * Shows the coins and boxes earned while offline. A caller passes them in through Init(coin,
 * count). Claim and close both grant the base amount. The ad button grants triple coins through
 * the Ads_Outline event, and every path then closes the view.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
[BindPrefab(Paths.VIEW_OUTLINE)]
public class ViewOutline : ViewBase
{
    private double reward;
    private int boxCount;

    public override void InitBtn() 
    {
        Util.Get("node/btn_close").AddListener(ClickClose);
        Util.Get("node/btn_claim").AddListener(ClickClaim);
        Util.Get("node/btn_ads").AddListener(ClickAd);
    }
    /// <summary>
    /// Must be called after the view opens. It clears any native ad, logs a show event and stores
    /// the amounts that RefreshShow and the reward methods read.
    /// </summary>
    public void Init(double coin,int count) 
    {
        AdMgr.CleanNative();
        UMMgr.UMEvent("video", "outline_show");
        reward = coin;
        boxCount = count;
        RefreshShow();
    }
    private void RefreshShow() 
    {
        Util.Get("node/img_box").SetActive(boxCount > 0);
        // With no boxes the box icon is hidden and the coin icon moves to the centre.
        Util.Get("node/img_coin").Trans.localPosition = boxCount > 0 ? new Vector3(-130, 50) : new Vector3(0, 50);
        Util.Get("node/img_box/tmp_count").Tmp.text = $"x{boxCount}";
        Util.Get("node/img_coin/tmp_count").Tmp.text ="x"+ Tool.GetNumStr(reward);
    }
    #region 按键监听方法
    private void ClickClaim()
    {
        GetReward();
        Close();
    }
    private void ClickAd()
    {
        AdMgr.ShowRewardAd(AdsConst.OUTLINE);
    }
    private void ClickClose()
    {
        GetReward();
        Close();
    }
    private void GetReward() 
    {
        // Broadcasts the coin animation from this view's position. For a reward of 500 this sends
        // 500, and GetRewardAD sends 1500; boxes are not multiplied.
        EventCenter.Broadcast(EventType.ShowCoinAnimsAtPos, transform.position, reward, 10);
        NodeCellBackArray.Instance.AddNoramlBox(boxCount);
    }
    private void GetRewardAD() 
    {
        EventCenter.Broadcast(EventType.ShowCoinAnimsAtPos, transform.position, reward * 3, 10);
        NodeCellBackArray.Instance.AddNoramlBox(boxCount);
        Close();
    }
    #endregion
    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ads_Outline, GetRewardAD);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ads_Outline, GetRewardAD);
    }
}
