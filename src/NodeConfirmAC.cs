/*
 * Shows the reward popup for the holiday activity. Init credits the reward to the matching manager
 * as soon as it is called. RefreshShow then picks the icon and caption from the same type. Either
 * button hides the popup again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;


/// <summary>
/// 节日活动获得奖励确认界面
/// </summary>
public class NodeConfirmAC : UIUtilBase
{
    private int type;   //type 0=红包 1=手机 2=金币
    private int count;  //count 奖励数量

    void Awake()
    {
        // Rotates the light by 180 degrees every 5 seconds with incremental linear loops, so it
        // spins nonstop at 36 degrees per second.
        Util.Get("img_light").Trans.DORotate(new Vector3(0, 0, -180), 5, RotateMode.Fast).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);

        Util.Get("btn_double").AddListener(ClickConfirm);
        Util.Get("btn_close").AddListener(ClickClose);
    }


    public void Init(int type, int count)
    {
        //播放获得奖励音效
        MonoSingleton<AudioMgr>.Instance.PlayAudio("reward");

        this.type = type;
        this.count = count;

        // The reward is credited here, when the popup opens, not when a button is pressed. A type
        // outside 0 to 2 credits nothing.
        if (type == 0)
        {
            NormalSingleton<ActivityMgr>.Instance.RedPartCount += count;
        }
        else if (type == 1)
        {
            NormalSingleton<ActivityMgr>.Instance.PhonePartCount += count;
        }
        else if (type == 2)
        {
            NormalSingleton<AssetMgr>.Instance.ChangeCoin(count);
        }

        Debug.Log("Signin_（确认界面init_end）");
        RefreshShow();
    }


    private void RefreshShow()
    {
        Debug.Log("Signin_（确认界面RefreshShow）");
        Util.Get("img_red").SetActive(type == 0);
        Util.Get("img_phone").SetActive(type == 1);
        Util.Get("img_coin").SetActive(type == 2);
        // Any type other than 0 or 1 falls through to the last caption, so type 2 and any unknown
        // type both get it.
        Util.Get("text_tip").Text.text = type == 0 ? string.Format("获得{0}碎片*{1}", GameConst.RED_hongbao, count) : (type == 1 ? string.Format("获得手机碎片*{0}", count) : string.Format("获得阳光*{0}", count));
    }


    void ClickConfirm()
    {
        gameObject.SetActive(false);
    }

    void ClickClose()
    {
        gameObject.SetActive(false);
    }
}
