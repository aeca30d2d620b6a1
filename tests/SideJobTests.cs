using System.Collections.Generic;
using Xunit;

/// <summary>Red envelopes, the flying heart, the activity page, the marquee and the server requests, each run in the player as a user runs it.</summary>
public class SideJobTests
{
    /// <summary>
    /// Each "show" step records one snapshot, and Shown(n) is the nth of them in script order. This
    /// script takes seven, indexed 0 to 6.
    /// </summary>
    [Fact]
    public void RedEnvelopesComeEveryTenSecondsAndFillTheWallet()
    {
        var run = PlayerRun.Start(
            "wait 12.5; show ViewRed; tap ViewRed/node_sealed/img_open; wait 0.5; show NodeRedBtn; tap ViewRed/node_open/img_close; " +
            "wait 10.5; tap ViewRed/node_sealed/img_open; wait 0.5; tap ViewRed/node_open/btn_tixian; wait 0.5; show ViewWallet/node_top/text_red_count; " +
            "tap ViewWallet/btn_claim; show ViewMask/Tipbg; tap ViewWallet/node_top/btn_img_txjilu; show ViewTXJL/panel/node_empty; " +
            "tap ViewTXJL/panel/btn_img_close; tap ViewWallet/node_top/btn_img_close; " +
            "wait 10.5; tap ViewRed/node_sealed/img_close; wait 1; show NodeRedBtn; wait 10.5; show ViewRed", Save.Guided());

        Assert.Contains("node_sealed", run.Shown(0));
        // The first envelope, opened at about 13 seconds, has to pay between 28 and 32 yuan.
        Assert.Matches("text_red \"(2[89]|3[0-2])(\\.[0-9]+)?元\"", run.Shown(1));
        Assert.Contains("播放广告Red", run.Log);
        // After a second envelope the wallet holds 43 to 62, so the second payout adds on top of
        // the first.
        Assert.Matches("text_red_count \"(4[3-9]|5[0-9]|6[0-2])(\\.[0-9]+)?\"", run.Shown(2));
        Assert.Contains("text_tip \"您的余额不足，请继续努力赚钱吧\"", run.Shown(3));
        Assert.Contains("text_01 \"哎呀，还没有相关数据哟~\"", run.Shown(4));
        Assert.Contains("img_red2", run.Shown(5));
        // This envelope was closed unopened, and 10.5 seconds later nothing is showing.
        Assert.Contains("nothing active", run.Shown(6));
    }

    [Fact]
    public void FlyingHeartFliesAfterAHundredSecondsAndOpensTheAttackBoost()
    {
        var run = PlayerRun.Start(
            "wait 12.5; tap ViewRed/node_sealed/img_close; wait 88; show NodeTop/btn_fly; wait 3; show NodeTop/btn_fly; tap NodeTop/btn_fly; show ViewAdsAS/node/tmp_time; show NodeTop/btn_fly",
            Save.Guided());

        // Shows happen at 100.5 and 103.5 seconds into the run, so the heart must appear between
        // those two times.
        Assert.Contains("nothing active", run.Shown(0));
        Assert.Contains("btn_fly", run.Shown(1));
        Assert.Contains("剩余时间", run.Shown(2));
        // Tapping the heart hides the button while the boost view is open.
        Assert.Contains("nothing active", run.Shown(3));
    }

    [Fact]
    public void ActivityDrawsSignsInAndCountsDrawsEarnedByAds()
    {
        const string ac = "ViewGetPhone/";
        var run = PlayerRun.Start(
            $"wait 3; show NodeACBtn; tap NodeACBtn; show {ac}NodeLuckyAC/btn_start; tap {ac}NodeLuckyAC/btn_start; wait 5; show {ac}NodeConfirm; tap {ac}NodeConfirm/btn_double; " +
            $"show {ac}NodeLuckyAC/btn_start; tap {ac}NodeLuckyAC/btn_start; wait 5; show {ac}NodeConfirm; tap {ac}NodeConfirm/btn_close; " +
            $"tap {ac}NodeSigninAC/btn_signin; wait 0.5; show {ac}NodeConfirm/text_tip; tap {ac}NodeConfirm/btn_close; show {ac}NodeSigninAC/node_cell/0; " +
            $"tap {ac}NodeLuckyCountAC/node_cell/Cell_ad/btn_ad; wait 0.5; show {ac}NodeLuckyCountAC/node_cell/Cell_ad; show {ac}NodeLuckyAC/btn_start; " +
            $"tap {ac}NodeRedAC/btn_ad; show ViewMask/Tipbg; tap {ac}node_top/img_bg/btn_get; show ViewMask/Tipbg; " +
            $"tap {ac}node_top/img_bg/btn_info; show ViewACInfo; tap ViewACInfo/node/btn_close; show ViewACInfo; tap {ac}node_top/btn_close; show ViewGetPhone",
            Save.Guided());

        // The activity script takes fourteen snapshots, indexed 0 to 13, in script order.
        Assert.Contains("text_count \"1\"", run.Shown(0));
        Assert.Contains("text_btn \"当前剩余1次机会\"", run.Shown(1));
        Assert.Matches("text_tip \"获得", run.Shown(2));
        Assert.Contains("text_btn \"看视频抽1次\"", run.Shown(3));
        Assert.Contains("播放广告AC_LuckyAD", run.Log);
        Assert.Matches("text_tip \"获得", run.Shown(4));
        Assert.Contains("text_tip \"获得手机碎片*5\"", run.Shown(5));
        Assert.Contains("text_count \"已领取\"", run.Shown(6));
        Assert.Contains("text_desc \"观看视频(2/3)\"", run.Shown(7));
        Assert.Contains("text_btn \"当前剩余1次机会\"", run.Shown(8));
        Assert.Contains("text_tip \"红包碎片不足，请继续努力\"", run.Shown(9));
        Assert.Contains("text_tip \"手机碎片不足，请继续努力\"", run.Shown(10));
        Assert.Contains("btn_close", run.Shown(11));
        Assert.Contains("nothing active", run.Shown(12));
        Assert.Contains("nothing active", run.Shown(13));
    }

    [Fact]
    public void MarqueeSlidesInANamedLineEverySixSeconds()
    {
        // Snapshots fall at 3, 9.5, 13.5 and 15.5 seconds. The line is absent at 3, present at
        // 9.5, gone at 13.5 and back at 15.5.
        var run = PlayerRun.Start("wait 3; show NodeRandomTip; wait 6.5; show NodeRandomTip; wait 4; show NodeRandomTip; wait 2; show NodeRandomTip", Save.Guided());

        Assert.DoesNotContain("desc", run.Shown(0));
        Assert.Matches("desc \"用户<color=#50ccbc>\\p{IsCJKUnifiedIdeographs}{2,3}</color>", run.Shown(1));
        Assert.DoesNotContain("desc", run.Shown(2));
        Assert.Contains("desc", run.Shown(3));
    }

    [Fact]
    public void ConfigRequestAndPingReachTheServerStandIn()
    {
        string answered, unanswered;
        // The server is disposed before the second run, so only the first run can reach it.
        using (var server = new GameServer())
            answered = PlayerRun.Start("wait 3; pause; resume; wait 1", Save.Guided(), new Dictionary<string, string> { ["HTTP_PROXY"] = server.Proxy }).Log;
        // Nothing answers on port 9, so the config request must fail. It must be logged as a
        // failure, not thrown.
        unanswered = PlayerRun.Start("wait 3; show NodeTop/img_coinbg", Save.Guided(), new Dictionary<string, string> { ["HTTP_PROXY"] = "http://127.0.0.1:9" }).Log;

        Assert.Contains("请求成功-cfg", answered);
        Assert.Contains("\"errno\":0", answered);
        Assert.Contains("请求成功-ping", answered);
        Assert.Contains("请求失败-cfg", unanswered);
        Assert.DoesNotContain("[Exception]", unanswered);
    }
}
