/*
 * Shows progress toward a 100-piece exchange and redraws the bar whenever RedPartCount changes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

/// <summary>
/// 红包界面
/// </summary>
public class NodeRedAC : UIUtilBase
{
    void Awake()
    {
        // The listener is added in Awake and removed in OnDestroy, so the bar updates even while
        // the node is hidden.
        EventCenter.AddListener(EventType.AC_RedPartCountChange, RefreshBar);
        Util.Get("btn_ad").AddListener(ClickClaim);
    }

    void Start()
    {
        Util.Get("img_title/text_title").Text.text = string.Format("{0}兑换", GameConst.RED_hongbao);
        Util.Get("img_tip/text_tip").Text.text = string.Format("50元{0}", GameConst.RED_hongbao);
        RefreshBar();
    }



    /// <summary>
    /// 点击领取
    /// </summary>
    void ClickClaim()
    {
        // The shortage tip is shown whenever clicks are allowed, whatever RedPartCount is.
        if (NormalSingleton<ActivityMgr>.Instance.isCanClickBtn)
        {
            NormalSingleton<UIMgr>.Instance.ShowTip("红包碎片不足，请继续努力", true);
        }
    }


    /// <summary>
    /// 刷新进度条
    /// </summary>
    void RefreshBar()
    {
        Util.Get("text_bar").Text.text = string.Format("{0}/100", NormalSingleton<ActivityMgr>.Instance.RedPartCount);
        // Dividing by 100f keeps the result a float: 35 pieces fill 0.35 of the bar.
        Util.Get("img_bar").Img.fillAmount = NormalSingleton<ActivityMgr>.Instance.RedPartCount / 100f;
    }


    void OnDestroy()
    {
        EventCenter.RemoveListener(EventType.AC_RedPartCountChange, RefreshBar);
    }
}
