/*
 * Shows one day of the seven-day sign-in and whether its phone-fragment reward is already claimed.
 * Init and the AC_SigninChange event both recompute the claimed state from ActivityMgr's sign-in
 * count, then redraw the day label, icons and text.
 */
using UnityEngine;
using UnityEngine.UI;

public class NodeCellSignin : UIUtilBase
{
    private int index;
    private int count;
    private bool isOwned;

    private void Awake()
    {
        RegisterEvent();
    }

    private void OnDestroy()
    {
        RemoveEvent();
    }

    public void Init(int index, int count)
    {
        this.index = index;
        this.count = count;

        // The first SigninCount days count as claimed. For example, a count of 3 marks indices 0,
        // 1 and 2.
        isOwned = index < NormalSingleton<ActivityMgr>.Instance.SigninCount;

        RefreshShow();
    }

    void RefreshShow()
    {
        Util.Get("img_select").SetActive(isOwned);
        Util.Get("img_part0").SetActive(isOwned);
        Util.Get("img_part1").SetActive(!isOwned);
        // A claimed day shows "already claimed" instead of the fragment count.
        Util.Get("img_textbg/text_count").Text.text = isOwned ? "已领取" : string.Format("手机碎片*{0}", count);
        Util.Get("text_time").Text.text = GetDay(index);
    }

    private void AC_SigninChange()
    {
        isOwned = index < NormalSingleton<ActivityMgr>.Instance.SigninCount;

        RefreshShow();
    }

    public void RegisterEvent()
    {
        EventCenter.AddListener(EventType.AC_SigninChange, AC_SigninChange);
    }

    public void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.AC_SigninChange, AC_SigninChange);
    }

    /// <summary>
    /// Maps indices 0 to 6 to the labels "day one" through "day seven". Any other index gets an
    /// empty label.
    /// </summary>
    string GetDay(int index)
    {
        string str = "";

        switch (index)
        {
            case 0:
                str = "第一天";
                break;
            case 1:
                str = "第二天";
                break;
            case 2:
                str = "第三天";
                break;
            case 3:
                str = "第四天";
                break;
            case 4:
                str = "第五天";
                break;
            case 5:
                str = "第六天";
                break;
            case 6:
                str = "第七天";
                break;
            default:
                break;
        }

        return str;
    }
}
