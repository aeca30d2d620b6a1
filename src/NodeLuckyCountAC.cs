/*
 * Shows the two ways to earn extra wheel spins: an ad counter capped at three and a second row
 * driven by DailyRedAdCount in six steps. Each row refreshes from ActivityMgr on its own change
 * event. Listeners are added in Awake, so they stay live while the node is inactive, and removed
 * in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;


/// <summary>
/// 获得幸运转盘次数界面
/// </summary>
public class NodeLuckyCountAC : UIUtilBase
{
    void Awake()
    {
        EventCenter.AddListener(EventType.AC_LuckyCountByAdChange, RefreshLuckyCountByAd);
        EventCenter.AddListener(EventType.AC_LuckyCountByRedChange, RefreshLuckyCountByRed);
    }


    void Start()
    {
        Util.Get("node_cell/Cell_ad/btn_ad").AddListener(ClickAd);
        RefreshLuckyCountByAd();
        RefreshLuckyCountByRed();
    }


    void OnEnable()
    {
        UMMgr.UMEvent("video", "AC_GetLuckyCountByAd_show");
    }


    /// <summary>
    /// 点击广告
    /// </summary>
    void ClickAd()
    {
        if (!NormalSingleton<ActivityMgr>.Instance.isCanClickBtn) return;

        if (NormalSingleton<ActivityMgr>.Instance.LuckyCountByAd < 3)
        {
            // The labels change only when the AC_LuckyCountByAdChange event fires, not directly
            // after this call.
            AdMgr.ShowRewardAd(AdsConst.AC_GetLuckyCountByAd);
        }
    }



    /// <summary>
    /// 更新广告获取次数界面
    /// </summary>
    private void RefreshLuckyCountByAd()
    {
        Util.Get("node_cell/Cell_ad/text_desc").Text.text = string.Format("观看视频({0}/3)", NormalSingleton<ActivityMgr>.Instance.LuckyCountByAd);
        Util.Get("node_cell/Cell_ad/btn_ad").SetActive(NormalSingleton<ActivityMgr>.Instance.LuckyCountByAd < 3);
        Util.Get("node_cell/Cell_ad/btn_ad1").SetActive(NormalSingleton<ActivityMgr>.Instance.LuckyCountByAd >= 3);
    }


    /// <summary>
    /// 更新红包获取次数界面
    /// </summary>
    private void RefreshLuckyCountByRed()
    {
        // Progress is DailyRedAdCount/5 with integer division, capped at 6. A count of 17 shows
        // 3/6; a count of 35 gives 7, shows 6/6 and switches the label to completed.
        Util.Get("node_cell/Cell_red/text_desc").Text.text = string.Format("打开5个{0}({1}/6)", GameConst.RED_hongbao, NormalSingleton<ActivityMgr>.Instance.DailyRedAdCount / 5 > 6 ? 6 : NormalSingleton<ActivityMgr>.Instance.DailyRedAdCount / 5);
        Util.Get("node_cell/Cell_red/btn_ad/text_btn_red").Text.text = NormalSingleton<ActivityMgr>.Instance.DailyRedAdCount / 5 >= 6 ? "已完成" : "未完成";
    }


    void OnDestroy()
    {
        EventCenter.RemoveListener(EventType.AC_LuckyCountByAdChange, RefreshLuckyCountByAd);
        EventCenter.RemoveListener(EventType.AC_LuckyCountByRedChange, RefreshLuckyCountByRed);
    }
}
