/*
 * Plant unlock reward view. Each Enable plays a sound, logs a show event, and fills in the icon,
 * level and star reward from the plant config for the current highest plant level. Close and
 * continue only dismiss the view. The star reward is granted only when the reward-ad completion
 * event arrives, and an asset confirm view is then shown.
 */
using DG.Tweening;
using UI;
using UnityEngine;

/// <summary>
/// 解锁植物页面
/// </summary>
[BindPrefab(Paths.VIEW_UNLOCK_PLANT)]
public class ViewUnlockPlant : ViewBase
{
    private DataPlant data;

    public override void Init()
    {
        // Turns the light 180 degrees every 5 seconds without end; incremental loops keep adding
        // rotation instead of jumping back to the start.
        Util.Get("node/img_light").Trans
            .DORotate(new Vector3(0, 0, -180f), 5f, RotateMode.Fast)
            .SetEase(Ease.Linear)
            .SetLoops(-1, LoopType.Incremental);
    }

    public override void InitBtn()
    {
        //注册关闭点击监听
        Util.Get("node/btn_close").AddListener(ClickClose);
        Util.Get("node/btn_continue").AddListener(ClickContinue);
        Util.Get("node/btn_ads").AddListener(ClickAds);
    }

    public override void Enable()
    {
        MonoSingleton<AudioMgr>.Instance.PlayAudio("reward", 1, false);
        UMMgr.UMEvent("video", "unlockPlant_show");
        //根据当前最高植物等级，获取对应植物数据
        data = NormalSingleton<ConfigDataMgr>.Instance.dic_dataPlants[NormalSingleton<CensusMgr>.Instance.CurMaxPlantLv];
        //植物图片赋值
        Util.Get("node/img_icon").SetSprite(NormalSingleton<LoadMgr>.Instance.LoadImage(Paths.UI_Plant + data.id), true);
        Util.Get("node/tmp_lv").Tmp.text = data.id.ToString();
        Util.Get("node/tmp_count").Tmp.text = $"x{data.rewardStars}";
    }

    /// <summary>
    /// 关闭按钮点击回调
    /// </summary>
    private void ClickClose()
    {
        Close();
    }

    /// <summary>
    /// 继续按钮点击回调
    /// </summary>
    private void ClickContinue()
    {
        Close();
    }

    private void Reward()
    {
        // data is set only by Enable, so an ad event that arrives before any Enable grants
        // nothing.
        if (data != null)
        {
            Close();
            //弹出资源获得确认
            NormalSingleton<UIMgr>.Instance.ShowAssetConfirm(1, data.rewardStars);
        }
    }

    /// <summary>
    /// 广告按钮点击回调
    /// </summary>
    private void ClickAds()
    {
        AdMgr.ShowRewardAd(AdsConst.UNLOCK_PLANT);
    }
    
    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ads_UnlockPlant, Reward);
    }
        
    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ads_UnlockPlant, Reward);
    }
}
