/*
 * Shows a red packet popup in one of two modes, chosen by RedMgr.IsHaveRed on enable. One is an
 * already open panel with only the balance; the other is a sealed panel that previews a new packet
 * drawn from RedMgr.GetRedByRedAdCount. The first packet pays as soon as it is opened, while later
 * ones first show a reward ad and pay when the Ad_Red event arrives. Both close paths clear
 * RedMgr.isShowingRed so the packet timer resumes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 宝箱红包
/// </summary>
[BindPrefab(RedConst.VIEW_RED_PATH)]
public class ViewRed : ViewBase
{
    private Transform node_sealed;
    private Transform node_open;
    private Transform node_tip3;

    private int redCount;

    private Text text_red;
    private Text text_red_cur;

    private Sequence seq;

    public override void InitUI()
    {
        Util.Get("node_sealed/text_title").Text.text = "恭喜!";
        Util.Get("node_sealed/text_tip1").Text.text = string.Format("您获得了一个{0}{1}", GameConst.RED_xianjin, GameConst.RED_hongbao);
        Util.Get("node_sealed/text_tip2").Text.text = string.Format("{0}无法积攒，请立即领取!", GameConst.RED_hongbao);
        Util.Get("node_sealed/text_tip3").Text.text = string.Format("消灭僵尸有概率获得{0}", GameConst.RED_hongbao);

        Util.Get("node_open/text_title").Text.text = string.Format("{0}{1}", GameConst.RED_xianjin, GameConst.RED_hongbao);
        Util.Get("node_open/text_red/text_tip1").Text.text = string.Format("余额满150元可以{0}", GameConst.RED_tixian);
        Util.Get("node_open/btn_tixian/text_tixian").Text.text = GameConst.RED_tixian;
        Util.Get("node_open/text_red_cur/text_tip2").Text.text = "已充入当前余额";
        Util.Get("node_open/text_tip3").Text.text = string.Format("消灭僵尸有概率获得{0}", GameConst.RED_hongbao);

        node_sealed = Util.Get("node_sealed").Trans;
        node_open = Util.Get("node_open").Trans;
        
        text_red = Util.Get("node_open/text_red").Text;
        text_red_cur = Util.Get("node_open/text_red_cur").Text;

        node_tip3 = Util.Get("node_open/text_tip3").Trans;

        // Built once and reused: the open panel is switched on, the sealed panel shrinks while the
        // open panel pops in at the same time, and then a native ad is shown.
        seq = DOTween.Sequence();

        //动画
        seq.AppendCallback(() =>
        {
            node_open.gameObject.SetActive(true);
        });
        seq.Append(node_sealed.transform.DOScale(Vector3.zero, 0.3f));
        seq.Insert(0, node_open.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack));
        seq.AppendCallback(() =>
        {
            Debug.Log("信息流");
            AdMgr.ShowNativeAd();
        });
        // Auto kill is off and the sequence is paused, so GetReward can Restart it for every
        // packet.
        seq.SetAutoKill(false);
        seq.Pause();
    }


    public override void InitBtn()
    {
        Util.Get("node_sealed/img_open").AddListener(ClickOpen);
        Util.Get("node_sealed/img_close").AddListener(ClickClose1);
        Util.Get("node_open/btn_tixian").AddListener(ClickTixian);
        Util.Get("node_open/img_close").AddListener(ClickClose2);
    }

    public override void Enable()
    {
        UMMgr.UMEvent("video", "Red_show");
        MonoSingleton<RedMgr>.Instance.isShowingRed = true;
        // The root is reset because the animated close shrinks it and moves it to the red button.
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        node_sealed.transform.localScale = Vector3.zero;
        node_open.transform.localScale = Vector3.zero;
        // The background image fades to 0 at once and then to 0.6 alpha over 0.3 seconds.
        Util.Self.Img.CrossFadeAlpha(0, 0, true);
        Util.Self.Img.CrossFadeAlpha(0.6f, 0.3f, true);
        // With no pending packet the view only shows the balance, so Red 1200 reads 12元.
        if (!MonoSingleton<RedMgr>.Instance.IsHaveRed)
        {
            node_open.gameObject.SetActive(true);
            node_sealed.gameObject.SetActive(false);


            text_red.transform.localPosition = new Vector3(0, 83);
            text_red_cur.gameObject.SetActive(false);
            text_red.text = string.Format("{0}元", MonoSingleton<RedMgr>.Instance.Red / 100f);

            node_open.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                AdMgr.ShowNativeAd();
            });
        }
        else
        {
            // The amount is drawn here and paid in GetReward; with Red 1200 and 35 drawn, the
            // panel shows 0.35元 and a total of 12.35元.
            redCount = MonoSingleton<RedMgr>.Instance.GetRedByRedAdCount();
            node_open.gameObject.SetActive(false);
            node_sealed.gameObject.SetActive(true);
            text_red.transform.localPosition = new Vector3(0, 143);
            text_red_cur.gameObject.SetActive(true);
            text_red_cur.text = string.Format("{0}元", redCount / 100f);
            text_red.text = string.Format("{0}元", (MonoSingleton<RedMgr>.Instance.Red + redCount) / 100f);
            node_sealed.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
            AdMgr.CleanNative();
        }
    }

    /// <summary>
    /// 初始化描述
    /// </summary>
    public void InitDesc()
    {
    }

    private void ClickOpen()
    {
        // A counter of 0 means no packet has been paid yet, so the first one skips the ad.
        if (NormalSingleton<DataMgr>.Instance.Get<int>(RedConst.KEY_AD_RED_COUNT) == 0)
        {
            if (NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.GUIDE6_RED_OPEN) == 0)
            {
                UMMgr.UMEvent("guide", "6_redOpen");
                NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.GUIDE6_RED_OPEN, 1);
            }
            GetReward();
        }
        else
        {
            //成功回调
            AdMgr.ShowRewardAd(AdsConst.RED);
        }
    }

    /// <summary>
    /// 获取奖励
    /// </summary>
    private void GetReward()
    {
        seq.Restart();
        // IsRedActive true makes the next RedMgr tick open this view again, and IsHaveRed false
        // keeps the popup in balance-only mode until a new packet comes due.
        MonoSingleton<RedMgr>.Instance.IsRedActive = true;
        MonoSingleton<RedMgr>.Instance.IsHaveRed = false;
        MonoSingleton<RedMgr>.Instance.ChangeRed(redCount);
        // The increment comes after paying, because redCount was drawn with the old counter; the
        // next packet then uses the next config row.
        MonoSingleton<RedMgr>.Instance.AddRedAdCount();
    }
    /// <summary>
    /// 点击提现
    /// </summary>
    private void ClickTixian()
    {
        AdMgr.CleanNative();
        Close();
        MonoSingleton<RedMgr>.Instance.isShowingRed = false;
        NormalSingleton<UIMgr>.Instance.Show(RedConst.VIEW_WALLET_PATH);
    }
    /// <summary>
    /// 点击关闭1
    /// </summary>
    private void ClickClose1()
    {
        // Closing the sealed panel sets IsRedActive false, so the next tick plays the flying
        // animation instead of reopening the view, and IsHaveRed stays true.
        MonoSingleton<RedMgr>.Instance.IsRedActive = false;
        AdMgr.CleanNative();
        AdMgr.HideBannerAd();
        Close(MonoSingleton<RedMgr>.Instance.nodeRedBtn);
        if (NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.GUIDE5_RED_CLOSE1) == 0)
        {
            UMMgr.UMEvent("guide", "5_redClose1");
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.GUIDE5_RED_CLOSE1, 1);
        }
    }
    /// <summary>
    /// 点击关闭2
    /// </summary>
    private void ClickClose2()
    {
        // Closing the opened panel keeps IsRedActive true, so the next packet opens this view
        // again.
        MonoSingleton<RedMgr>.Instance.IsRedActive = true;
        AdMgr.CleanNative();
        AdMgr.HideBannerAd();
        Close(MonoSingleton<RedMgr>.Instance.nodeRedBtn);
        if (NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.GUIDE7_RED_CLOSE2) == 0)
        {
            UMMgr.UMEvent("guide", "7_redClose2");
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.GUIDE7_RED_CLOSE2, 1);
        }
    }

    #region 动画关闭
    private void Close(Transform target)
    {
        Util.Self.Img.CrossFadeAlpha(0, 0, true);
        // Stops tweens still running on the root before the close animation starts.
        transform.DOKill();

        // The scale runs 0.2 seconds and the inserted move 0.22 seconds, so the appended callback
        // fires after 0.22 seconds; only then does the view close and the timer resume.
        Sequence seq = DOTween.Sequence();
        seq.Append(transform.DOScale(new Vector2(0.1f, 0.1f), 0.2f));
        seq.Insert(0, transform.DOMove(target.transform.position, 0.22f));
        seq.AppendCallback(() =>
        {
            Close();
            MonoSingleton<RedMgr>.Instance.isShowingRed = false;
        });
    }
    #endregion

    #region 事件管理
    public override void RegisterEvent()
    {
        // Each Ad_Red broadcast pays the current packet through GetReward until RemoveEvent runs.
        EventCenter.AddListener(EventType.Ad_Red, GetReward);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ad_Red, GetReward);
    }
    #endregion
}
