/*
 * Drives a clickable red-packet button that shows either the current balance or an animated
 * red-packet icon. Awake wires the click handler and event listeners and starts the looping
 * animation. Because the listeners stay registered until OnDestroy, the button updates on
 * ChangeRed and ChangeRedActive events even while it is disabled, and OnEnable refreshes both
 * parts in case the values changed before the listeners existed.
 */
using DG.Tweening;
using UnityEngine;

public class NodeRedBtn : UIUtilBase
{
    private Transform imgred;
    private void Awake()
    {
        RegisterEvent();
        Util.Self.AddListener(ClickRed);
        InitAnim();
    }
    /// <summary>
    /// Builds a 1.1s cycle that repeats forever: four 0.15s yoyo swings between -20 and -40 degrees
    /// (0.6s), then a 0.2s yoyo pulse to 1.2x scale inserted at 0.6s (ending at 1.0s), then a 0.1s
    /// pause.
    /// </summary>
    private void InitAnim() 
    {
        Util.Get("img_red").Trans.localRotation = Quaternion.Euler(0, 0, -20);
        Sequence sequence = DOTween.Sequence();
        sequence.Append(Util.Get("img_red").Trans.DORotate(new Vector3(0, 0, -40), 0.15f).SetLoops(4, LoopType.Yoyo));
        sequence.Insert(0.6f, Util.Get("img_red").Trans.DOScale(new Vector3(1.2f, 1.2f), 0.2f).SetLoops(2, LoopType.Yoyo));
        sequence.AppendInterval(0.1f);
        sequence.SetLoops(-1, LoopType.Restart);
    }
    private void OnEnable()
    {
        RefreshRed();
        RefreshRedActive();
    }
    private void RefreshRed() 
    {
        // Red is divided by 100 for display, so a stored 150 is shown as "1.5" followed by the
        // currency suffix.
        Util.Get("img_money/text_red").Text.text = RedMgr.Instance.Red / 100f + "元";
    }
    private void RefreshRedActive() 
    {
        Util.Get("img_money").SetActive(RedMgr.Instance.IsRedActive);
        Util.Get("img_red").SetActive(!RedMgr.Instance.IsRedActive);
        Util.Get("img_red2").SetActive(!RedMgr.Instance.IsRedActive);
    }
    private void ClickRed() 
    {
        AdMgr.HideBannerAd();
        // Show runs before the lookup so the ViewRed instance exists under ViewParent; inactive
        // children are searched too.
        UIMgr.Instance.Show(RedConst.VIEW_RED_PATH);
        UIMgr.Instance.ViewParent.GetComponentInChildren<ViewRed>(true).InitDesc();
    }
    private void OnDestroy()
    {
        RemoveEvent();
    }
    public void RegisterEvent()
    {
        EventCenter.AddListener(EventType.ChangeRed, RefreshRed);
        EventCenter.AddListener(EventType.ChangeRedActive, RefreshRedActive);
    }
    public void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.ChangeRed, RefreshRed);
        EventCenter.RemoveListener(EventType.ChangeRedActive, RefreshRedActive);
    }
}
