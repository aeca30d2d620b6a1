/*
 * Runs the seven-day sign-in. Each day's sign-in is paid for with a rewarded ad. The Ad_ACSignin
 * event grants that day's phone pieces through the parent's confirm popup, then advances
 * SigninCount and closes today's sign-in. RefreshBtn swaps the active and done buttons; it runs on
 * every enable and after each grant.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 主页节日活动-签到界面
/// </summary>
public class NodeSigninAC : UIUtilBase
{

    void Awake()
    {
        EventCenter.AddListener(EventType.Ad_ACSignin, Ad_ACSignin);
    }

    void OnDestroy()
    {
        EventCenter.RemoveListener(EventType.Ad_ACSignin, Ad_ACSignin);
    }

    void Start()
    {
        InitCell();

        Util.Get("btn_signin").AddListener(ClickSignin);
    }


    void OnEnable()
    {
        UMMgr.UMEvent("video", "AC_Signin_show");
        RefreshBtn();
    }


    /// <summary>
    /// 初始化Cell
    /// </summary>
    private void InitCell()
    {
        // One cell per SigninData entry, placed under node_cell/i and reset to its parent's
        // origin.
        for (int i = 0; i < NormalSingleton<ActivityMgr>.Instance.SigninData.Length; i++)
        {
            GameObject cell = NormalSingleton<LoadMgr>.Instance.LoadPrefab(ActivityConst.NODE_CELL_SIGNIN, Util.Get("node_cell/" + i).Trans);
            cell.transform.localPosition = Vector3.zero;
            cell.GetComponent<NodeCellSignin>().Init(i, NormalSingleton<ActivityMgr>.Instance.SigninData[i]);
        }
    }

    /// <summary>
    /// 点击签到
    /// </summary>
    void ClickSignin()
    {
        if (!NormalSingleton<ActivityMgr>.Instance.isCanClickBtn) return;

        // With SigninCount at 7 or more and SigninState still true, neither branch runs and the
        // click does nothing.
        if (NormalSingleton<ActivityMgr>.Instance.SigninCount < 7 && NormalSingleton<ActivityMgr>.Instance.SigninState)
        {
            AdMgr.ShowRewardAd(AdsConst.AC_Signin);
        }
        else if(!NormalSingleton<ActivityMgr>.Instance.SigninState)
        {
            NormalSingleton<UIMgr>.Instance.ShowTip("今日已签到，请明日再来", true);
        }
    }


    /// <summary>
    /// 刷新按钮
    /// </summary>
    private void RefreshBtn()
    {
        // The sign-in button shows only when fewer than seven days are done and SigninState is
        // true. Every other case shows the done button.
        if(NormalSingleton<ActivityMgr>.Instance.SigninCount < 7)
        {
            if (NormalSingleton<ActivityMgr>.Instance.SigninState)
            {
                Util.Get("btn_signin").SetActive(true);
                Util.Get("btn_signined").SetActive(false);
            }
            else
            {
                Util.Get("btn_signin").SetActive(false);
                Util.Get("btn_signined").SetActive(true);
            }
        }
        else
        {
            Util.Get("btn_signin").SetActive(false);
            Util.Get("btn_signined").SetActive(true);
        }
    }


    /// <summary>
    /// 广告返回事件
    /// </summary>
    void Ad_ACSignin()
    {
        //置灰按钮
        Util.Get("btn_signin").Img.color = Color.gray;

        //获得相应手机碎片
        int count = NormalSingleton<ActivityMgr>.Instance.SigninData[NormalSingleton<ActivityMgr>.Instance.SigninCount];
        // SigninData is read at the current SigninCount before the increment, so day 0 pays
        // SigninData[0]. Type 1 makes the popup's Init credit the pieces to PhonePartCount.
        GetComponentInParent<ViewGetPhone>().ShowConfirm(1, count);

        //刷新进度
        NormalSingleton<ActivityMgr>.Instance.SigninCount++;
        NormalSingleton<ActivityMgr>.Instance.SigninState = false;
        RefreshBtn();
    }
}
