/*
 * Rank-up view. Enable fetches the next rank from CensusMgr and shows the current and next rank
 * icons and names, the bonuses the next rank gives and its star reward. Closing and claiming both
 * commit the rank change and grant the stars, while the reward-ad path grants three times as many.
 */
using UI;
using UnityEngine;

/// <summary>
/// 合成升级页面
/// </summary>
[BindPrefab(Paths.VIEW_UPGRADE_RANK)]
public class ViewUpgradeRank : ViewBase
{
    private DataRank data;

    public override void InitBtn()
    { 
        //注册关闭点击监听
        Util.Get("node/btn_close").AddListener(ClickClose);
        Util.Get("node/btn_claim").AddListener(ClickClaim);
        Util.Get("node/btn_ads").AddListener(ClickAds);
    }

    public override void Enable()
    {
        MonoSingleton<AudioMgr>.Instance.PlayAudio("reward", 1, false);
        UMMgr.UMEvent("video", "Upgrade_rank_show");
        data = NormalSingleton<CensusMgr>.Instance.GetNextRankData();
        Debug.Log(NormalSingleton<CensusMgr>.Instance.DataRank.name + data.name);
        // The icon changes every six levels: (lv - 1) / 6 maps levels 1-6 to icon 0 and levels
        // 7-12 to icon 1.
        Util.Get("node/img_cur").SetSprite(
            NormalSingleton<LoadMgr>.Instance.LoadImage(Paths.UI_RANK + (NormalSingleton<CensusMgr>.Instance.DataRank.lv - 1) / 6), false);
        Util.Get("node/img_cur/tmp_count").Tmp.text = NormalSingleton<CensusMgr>.Instance.DataRank.name;
        Util.Get("node/img_next").SetSprite(
            NormalSingleton<LoadMgr>.Instance.LoadImage(Paths.UI_RANK + (data.lv - 1) / 6), false);
        Util.Get("node/img_next/tmp_count").Tmp.text = data.name;
        // A bonus line shows only from 1% upward; an atkRate of 0.05 reads as +5%.
        Util.Get("node/card/tmp_atk").SetActive(data.atkRate >= 0.01f);
        Util.Get("node/card/tmp_atk").Tmp.text = $"植物攻击+{data.atkRate * 100f}%";
        Util.Get("node/card/tmp_price").SetActive(data.costSubRate >= 0.01f);
        Util.Get("node/card/tmp_price").Tmp.text = $"植物花费-{data.costSubRate * 100f}%";
        Util.Get("node/tmp_reward").Tmp.text = $"x{data.rewardStar}";
    }

    /// <summary>
    /// 关闭按钮点击回调
    /// </summary>
    private void ClickClose()
    {
        // Commits the rank before closing; the reward uses the next-rank data saved in Enable.
        NormalSingleton<CensusMgr>.Instance.ChangeRank(true);
        Close();
        NormalSingleton<UIMgr>.Instance.ShowAssetConfirm(1, data.rewardStar);
    }

    /// <summary>
    /// 领取按钮点击回调
    /// </summary>
    private void ClickClaim()
    {
        NormalSingleton<CensusMgr>.Instance.ChangeRank(true);
        Close();
        NormalSingleton<UIMgr>.Instance.ShowAssetConfirm(1, data.rewardStar);
    }

    /// <summary>
    /// 广告按钮点击回调
    /// </summary>
    private void ClickAds()
    {
        AdMgr.ShowRewardAd(AdsConst.UPGRADE_RANK);
    }
    
    /// <summary>
    /// 广告奖励
    /// </summary>
    private void AdReward()
    {
        NormalSingleton<CensusMgr>.Instance.ChangeRank(true);
        Close();
        // The ad path makes the same rank change but pays triple stars, so 20 becomes 60.
        NormalSingleton<UIMgr>.Instance.ShowAssetConfirm(1, data.rewardStar*3);
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ads_UpgradeRank, AdReward);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ads_UpgradeRank, AdReward);
    }
}
