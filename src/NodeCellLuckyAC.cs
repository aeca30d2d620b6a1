/*
 * Shows one prize cell of the lucky wheel and lights up its selection frame when a broadcast index
 * matches its own. Type 0 shows hongbao fragments, type 1 shows phone fragments, and any other
 * type shows "lots of sunshine" text. Only type 2 also shows the coin icon.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NodeCellLuckyAC : UIUtilBase
{
    private int index;
    private int type;
    private int count;

    private void Awake()
    {
        RegisterEvent();
    }

    private void OnDestroy()
    {
        RemoveEvent();
    }

    public void Init(int index, int type, int count)
    {
        this.index = index;
        this.type = type;
        this.count = count;

        RefreshShow();
    }

    void RefreshShow()
    {
        Util.Get("img_part_red").SetActive(type == 0);
        Util.Get("img_textbg/text_count").Text.text = type == 0 ? string.Format("{0}碎片*{1}", GameConst.RED_hongbao, count) : type == 1 ? string.Format("手机碎片*{0}", count) : "大量阳光";
        Util.Get("img_part_phone").SetActive(type == 1);
        Util.Get("img_coin").SetActive(type == 2);
    }

    /// <summary>
    /// Every cell gets the same broadcast. Each one compares the index with its own, so only the
    /// matching cell shows the frame. While the wheel is spinning (end false) the frame is opaque;
    /// at the end the winning cell also flashes.
    /// </summary>
    private void SelectAnim(int index, bool end)
    {
        if (end)
        {
            Util.Get("img_select").SetActive(this.index == index);
            if (this.index == index)
                EndAnim();
        }
        else
        {
            Util.Get("img_select").Img.DOFade(1, 0);
            Util.Get("img_select").SetActive(this.index == index);
        }
    }

    void EndAnim()
    {
        Util.Get("img_select").Img.DOFade(0, 0);

        // The alpha is reset to 0 first. Nine yoyo loops of 0.2 seconds then run 0→1→0 and so on,
        // and the odd count leaves the frame fully visible after 1.8 seconds.
        Util.Get("img_select").Img.DOFade(1, 0.2f).SetLoops(9, LoopType.Yoyo);
    }

    public void RegisterEvent()
    {
        EventCenter.AddListener<int, bool>(EventType.AC_LuckySelectAnim, SelectAnim);
    }

    public void RemoveEvent()
    {
        EventCenter.RemoveListener<int, bool>(EventType.AC_LuckySelectAnim, SelectAnim);
    }
}
