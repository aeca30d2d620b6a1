/*
 * Hosts the activity screen. It shows phone-piece progress out of 100, opens the reward popup for
 * its child nodes, and owns the shared isCanClickBtn flag through SetMask. Its own buttons, like
 * the children's, act only while that flag is true.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


/// <summary>
/// 活动入口界面
/// </summary>
[BindPrefab(ActivityConst.PATH_VIEW_GET_PHONE)]
public class ViewGetPhone : ViewBase
{
    UIUtilData content = null;



    public override void InitUI()
    {
    }

    public override void InitBtn()
    {
        Util.Get("node_top/btn_close").AddListener(ClickClose);
        Util.Get("node_top/img_bg/text_address").AddListener(ClickAddress);
        Util.Get("node_top/img_bg/btn_get").AddListener(ClickGetPhone);
        Util.Get("node_top/img_bg/btn_info").AddListener(ClickACInfo);
    }


    public override void Init()
    {
        RefreshPhonePartCount();
    }

    public override void Enable()
    {
        // Reopening the view clears any mask left set, so the buttons are not left locked.
        NormalSingleton<ActivityMgr>.Instance.isCanClickBtn = true;
        RefreshPhonePartCount();
    }



    /// <summary>
    /// 显示确认界面
    /// </summary>
    public void ShowConfirm(int type,int count)
    {
        // Activating first lets NodeConfirmAC run Awake, which binds its buttons, before Init is
        // called on a popup that was never active.
        Util.Get("NodeConfirm").SetActive(true);
        Util.Get("NodeConfirm").Trans.GetComponent<NodeConfirmAC>().Init(type, count);
    }


    /// <summary>
    /// 隐藏确认界面
    /// </summary>
    public void HideConfirm()
    {
        Util.Get("NodeConfirm").SetActive(false);
    }


    /// <summary>
    /// 刷新手机碎片
    /// </summary>
    void RefreshPhonePartCount()
    {
        int count = NormalSingleton<ActivityMgr>.Instance.PhonePartCount;
        Util.Get("node_top/img_bg/img_bg1/text_count").Text.text = string.Format("兑换进度：{0}/100", count);
        // The count is divided by 100 as a float: 40 pieces fill 0.4 of the bar.
        Util.Get("node_top/img_bg/img_bg1/img_bar").Img.fillAmount = count / 100f;
    }


    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.AC_PhonePartCountChange, RefreshPhonePartCount);
    }


    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.AC_PhonePartCountChange, RefreshPhonePartCount);
    }



    /// <summary>
    /// 设置界面状态
    /// </summary>
    /// <param name="state"></param>
    public void SetMask(bool state)
    {
        // The flag is inverted: SetMask(true) blocks clicks and SetMask(false) allows them again.
        NormalSingleton<ActivityMgr>.Instance.isCanClickBtn = !state;
    }


    void ClickAddress()
    {
        if (!NormalSingleton<ActivityMgr>.Instance.isCanClickBtn) return;

        // Both this and ClickGetPhone only show the shortage tip, whatever PhonePartCount is.
        NormalSingleton<UIMgr>.Instance.ShowTip("手机碎片不足，请继续努力", true);
    }

    void ClickGetPhone()
    {
        if (!NormalSingleton<ActivityMgr>.Instance.isCanClickBtn) return;

        NormalSingleton<UIMgr>.Instance.ShowTip("手机碎片不足，请继续努力", true);
    }

    void ClickACInfo()
    {
        if (NormalSingleton<ActivityMgr>.Instance.isCanClickBtn)
        {
            NormalSingleton<UIMgr>.Instance.Show(ActivityConst.PATH_VIEW_AC_INFO, 0, false);
        }
    }


    void ClickClose()
    {
        if (NormalSingleton<ActivityMgr>.Instance.isCanClickBtn)
        {
            Close();
        }
    }
}
