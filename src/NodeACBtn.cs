/*
 * Shows a button that keeps pulsing its phone icon and has a red badge with ActivityMgr's lucky
 * count. Clicking it hides the banner ad and the guide, then opens the get-phone view. The
 * listener added in Awake is removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NodeACBtn : UIUtilBase
{
    private void Awake()
    {
        EventCenter.AddListener(EventType.AC_LuckyCountChange, RefreshLuckyCount);
        Util.Self.AddListener(ClickBtn);

        // A loop count of -1 with Yoyo makes the icon pulse forever: it grows over 0.5 seconds,
        // then shrinks back over the same time.
        Util.Get("img_phone").Trans.DOScale(new Vector3(1.1f, 1.1f), 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    private void OnEnable()
    {
        RefreshLuckyCount();
    }

    private void RefreshLuckyCount()
    {
        // The badge hides when the count is zero or below, but the count text is written either
        // way.
        Util.Get("img_red").SetActive(NormalSingleton<ActivityMgr>.Instance.LuckyCount > 0);
        Util.Get("img_red/text_count").Text.text = NormalSingleton<ActivityMgr>.Instance.LuckyCount.ToString();
    }

    private void ClickBtn()
    {
        AdMgr.HideBannerAd();
        NormalSingleton<UIMgr>.Instance.HideGuide();
        NormalSingleton<UIMgr>.Instance.Show(ActivityConst.PATH_VIEW_GET_PHONE, 0);
    }


    private void OnDestroy()
    {
        EventCenter.RemoveListener(EventType.AC_LuckyCountChange, RefreshLuckyCount);
    }
}
