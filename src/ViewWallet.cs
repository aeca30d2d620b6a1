/*
 * Shows the wallet. Fixed texts are set once in InitUI, and the balance is read again from
 * RedMgr.Red on every Enable. The record button opens ViewTXJL, back hides the banner ad and
 * closes the wallet, and the withdraw button shows a balance tip.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选择红包界面
/// </summary>
[BindPrefab(RedConst.VIEW_WALLET_PATH)]
public class ViewWallet : ViewBase
{
    private Text text_red;
    private ToggleGroup toggleGroup;

    private bool isFirstRedOpenWallet;

    public override void InitUI()
    {
        Util.Get("node_top/text_title").Text.text = "我的钱包";
        Util.Get("node_top/text_red").Text.text = string.Format("可{0}金额（元）", GameConst.RED_tixian);
        Util.Get("node_top/btn_img_txjilu/text_txjilu").Text.text = string.Format("{0}记录", GameConst.RED_tixian);
        Util.Get("node_tx/text_txInfo").Text.text = string.Format("{0}金额", GameConst.RED_tixian);
        Util.Get("node_info/text_title").Text.text = "说明";
        Util.Get("node_info/text_txNeeddesc").Text.text = string.Format("1.由于微信{0}需要实名制。非实名用户账户无法支持{1}，请务必将{2}的微信号进行实名认证。\n2.“新人专享”福利，每个账号仅可享受1次\n3.每日可申请{3}1次，若当日限额已满，请次日申请", GameConst.RED_zhifu, GameConst.RED_tixian, GameConst.RED_tixian, GameConst.RED_tixian);
        Util.Get("btn_claim/text_btn").Text.text = string.Format("立即{0}", GameConst.RED_tixian);
        text_red = Util.Get("node_top/text_red_count").Text;
    }


    public override void InitBtn()
    {
        Util.Get("node_top/btn_img_close").AddListener(ClickBack);
        Util.Get("node_top/btn_img_txjilu").AddListener(ClickTiXianJiLu);
        Util.Get("btn_claim").AddListener(ClickTiXian);
    }

    public override void Enable()
    {
        // Red divided by 100 gives the amount shown, so 1235 shows 12.35.
        text_red.text = (MonoSingleton<RedMgr>.Instance.Red / 100f).ToString();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    private void ClickBack()
    {
        AdMgr.HideBannerAd();
        Close();
    }
    /// <summary>
    /// 提现记录
    /// </summary>
    private void ClickTiXianJiLu()
    {
        // The record view opens without closing the wallet.
        NormalSingleton<UIMgr>.Instance.Show(RedConst.VIEW_TXJL_PATH);
    }

    private void ClickTiXian()
    {
        // The tip is shown for any balance, since no amount is read here.
        NormalSingleton<UIMgr>.Instance.ShowTip("您的余额不足，请继续努力赚钱吧", true);
    }
}
