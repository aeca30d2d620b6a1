/*
 * Super compose view for one board cell. Init records the cell, works out a target level three
 * above it capped at 40, and shows both levels with their icons. Close and continue only dismiss
 * the view, while the ads button plays a reward ad whose completion event raises the cell to that
 * level. Every exit path clears GameMgr's IsCanSuperCompose flag.
 */
using UI;
using UnityEngine;

/// <summary>
/// 超级合成页面
/// </summary>
[BindPrefab(Paths.VIEW_SUPER_COMPOSE)]
public class ViewSuperCompose : ViewBase
{
    private NodeCell cell;
    private int targetLv;
    public override void InitBtn()
    { 
        //注册关闭点击监听
        Util.Get("node/btn_close").AddListener(ClickClose);
        Util.Get("node/btn_continue").AddListener(ClickContinue);
        Util.Get("node/btn_ads").AddListener(ClickAds);
    }

    /// <summary>
    /// RefershShow and AdReward both read cell, so this must run before either of them.
    /// </summary>
    public void Init(NodeCell cell)
    {
        this.cell = cell;
        // Level 10 targets 13; level 38 is capped to 40.
        targetLv = cell.Lv + 3 > 40 ? 40 : cell.Lv + 3;
        RefershShow();
        UMMgr.UMEvent("video", "superCompose_show");
        MonoSingleton<AudioMgr>.Instance.PlayAudio("reward", 1, false);
    }

    void RefershShow()
    {
        Debug.Log(cell.Lv + "/" + targetLv);
        Util.Get("node/img_cur/img_icon").SetSprite(
            NormalSingleton<LoadMgr>.Instance.LoadImage(Paths.UI_Plant + cell.Lv), true);
        Util.Get("node/img_next/img_icon").SetSprite(
            NormalSingleton<LoadMgr>.Instance.LoadImage(Paths.UI_Plant + targetLv), true);
        Util.Get("node/img_cur/tmp_count").Tmp.text = cell.Lv.ToString();
        Util.Get("node/img_next/tmp_count").Tmp.text = targetLv.ToString();
    }

    /// <summary>
    /// 关闭按钮点击回调
    /// </summary>
    private void ClickClose()
    {
        Close();
        MonoSingleton<GameMgr>.Instance.IsCanSuperCompose = false;
    }

    /// <summary>
    /// 继续按钮点击回调
    /// </summary>
    private void ClickContinue()
    {
        Close();
        MonoSingleton<GameMgr>.Instance.IsCanSuperCompose = false;
    }

    /// <summary>
    /// 广告按钮点击回调
    /// </summary>
    private void ClickAds()
    {
        AdMgr.ShowRewardAd(AdsConst.SUPER_COMPOSE);
    }

    /// <summary>
    /// 广告奖励
    /// </summary>
    private void AdReward()
    {
        // Recomputes the same capped target from the cell's current level.
        cell.SuperCompose(cell.Lv + 3 > 40 ? 40 : cell.Lv + 3);
        Close();
        MonoSingleton<GameMgr>.Instance.IsCanSuperCompose = false;
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ads_SuperCompose, AdReward);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ads_SuperCompose, AdReward);
    }
}
