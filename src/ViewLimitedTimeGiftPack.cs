/*
 * Shows four claimable gift packs and their state: a one-time novice pack, a daily value pack, and
 * daily noon and night packs. Enable refreshes every pack from DailyMgr state (0 means unclaimed,
 * 1 means claimed), and Init starts a once-per-second countdown for the value pack. The novice
 * pack pays out directly on click. The value pack and the noon and night packs open a rewarded ad
 * when clicked; the matching reward method runs only when the ad event arrives through
 * EventCenter. The value pack skips the ad once the countdown has made it free.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System;

[BindPrefab(Paths.VIEW_LIMITED_TIME_GIFT_PACK)]
public class ViewLimitedTimeGiftPack : ViewBase
{
    private Image img_ad_valuepack;
    private TextMeshProUGUI tmp_free_valuepack;
    private TextMeshProUGUI tmp_onlineTime;
    private bool isFreeValuePack;
    /// <summary>
    /// Caches the value-pack ad icon, free label and countdown label that RefreshOnLineTime
    /// rewrites every second, then wires each claim button to its handler.
    /// </summary>
    public override void InitBtn()
    {
        img_ad_valuepack = Util.Get("node/node_valuePack/btn_claim/img_ad").Img;
        tmp_free_valuepack = Util.Get("node/node_valuePack/btn_claim/tmp_free").Tmp;
        tmp_onlineTime = Util.Get("node/node_valuePack/btn_claim/tmp_onlineTime").Tmp;
        Util.Get("node/btn_close").AddListener(ClickClose);
        Util.Get("node/node_novice/btn_claim").AddListener(ClickNoviceGiftPack);
        Util.Get("node/node_valuePack/btn_claim").AddListener(ClickValuePack);
        Util.Get("node/node_noon/btn_claim").AddListener(ClickGiftPackAtNoon);
        Util.Get("node/node_night/btn_claim").AddListener(ClickGiftPackAtNight);
    }
    /// <summary>
    /// Sends three show events to the analytics manager, then redraws every pack, so states claimed
    /// elsewhere are shown each time the view opens.
    /// </summary>
    public override void Enable()
    {
        UMMgr.UMEvent("video", "ValuePack_show");
        UMMgr.UMEvent("video", "GiftPackNoon_show");
        UMMgr.UMEvent("video", "GiftPackNight_show");
        RefreshNoviceGiftPackBtn();
        RefreshValuePackBtn();
        RefreshGiftPackAtNoon();
        RefreshGiftPackAtNight();
    }
    public override void Init()
    {
        // Runs RefreshOnLineTime at once and then every second. The method is looked up by its
        // string name, so renaming it stops the countdown.
        InvokeRepeating("RefreshOnLineTime", 0, 1);
    }
    private void RefreshNoviceGiftPackBtn()
    {
        Util.Get("node/node_novice/btn_claim").SetActive(DailyMgr.Instance.NoviceGiftPackState == 0);
        Util.Get("node/node_novice/tmp_claimed").SetActive(DailyMgr.Instance.NoviceGiftPackState == 1);
    }
    private void RefreshValuePackBtn()
    {
        Util.Get("node/node_valuePack/btn_claim").SetActive(DailyMgr.Instance.DailyValuePackState == 0);
        Util.Get("node/node_valuePack/tmp_claimed").SetActive(DailyMgr.Instance.DailyValuePackState == 1);
    }
    private void RefreshGiftPackAtNoon()
    {
        Util.Get("node/node_noon/btn_claim").SetActive(DailyMgr.Instance.DailyGiftPackStateAtNoon == 0);
        // The button stays visible outside the noon window but is tinted gray, and its light
        // animation plays only during noon.
        Util.Get("node/node_noon/btn_claim").Img.color = DailyMgr.Instance.IsNoon() ? Color.white : Color.gray;
        Util.Get("node/node_noon/tmp_claimed").SetActive(DailyMgr.Instance.DailyGiftPackStateAtNoon == 1);
        Util.Get("node/node_noon/btn_claim/LightAnim").SetActive(DailyMgr.Instance.IsNoon());
    }
    private void RefreshGiftPackAtNight()
    {
        Util.Get("node/node_night/btn_claim").SetActive(DailyMgr.Instance.DailyGiftPackStateAtNight == 0);
        // Mirrors the noon logic for the night window: gray outside it, light animation only
        // inside it.
        Util.Get("node/node_night/btn_claim").Img.color = DailyMgr.Instance.IsNight() ? Color.white : Color.gray;
        Util.Get("node/node_night/tmp_claimed").SetActive(DailyMgr.Instance.DailyGiftPackStateAtNight == 1);
        Util.Get("node/node_night/btn_claim/LightAnim").SetActive(DailyMgr.Instance.IsNight());
    }
    /// <summary>
    /// Counts down toward 15 minutes of online time while the value pack is unclaimed. For example,
    /// 10:20 online leaves 04:40, shown as "04:40" with the ad icon visible and the free label
    /// shifted right. When online time passes 15:00 the span turns negative, the ad icon is hidden,
    /// the label is centred, and isFreeValuePack is set. Nothing in this class sets it back to
    /// false.
    /// </summary>
    private void RefreshOnLineTime()
    {
        if(DailyMgr.Instance.DailyValuePackState == 0)
        {
            TimeSpan time = new TimeSpan(00, 15, 00) - DailyMgr.Instance.DailyOnLineTime;
            Debug.Log(time.TotalSeconds);
            if (time.TotalSeconds >=0)
            {
                tmp_onlineTime.text =  "在线" + time.ToString(@"mm\:ss") + "后可以免费领取";
                img_ad_valuepack.gameObject.SetActive(true);
                tmp_free_valuepack.transform.localPosition = new Vector3(36,1);
            }
            else
            {
                tmp_onlineTime.text = "";
                img_ad_valuepack.gameObject.SetActive(false);
                tmp_free_valuepack.transform.localPosition = new Vector3(0, 1);
                isFreeValuePack = true;
            }
        }
    }
    #region 按键监听方法
    private void ClickNoviceGiftPack()
    {
        if (DailyMgr.Instance.NoviceGiftPackState == 0)
        {
            // Claims first and then adds six boxes, so a second click finds state 1 and only shows
            // the already-claimed tip.
            DailyMgr.Instance.ClaimNoviceGiftPack();
            NodeCellBackArray.Instance.AddNoramlBox(6);
            AudioMgr.Instance.PlayAudio("reward");
        }
        else
        {
            UIMgr.Instance.ShowTip("新手礼包已领取", true);
        }
        RefreshNoviceGiftPackBtn();
    }
    private void ClickValuePack()
    {
        if (DailyMgr.Instance.DailyValuePackState == 0)
        {
            // Free only after the countdown has run out; otherwise the reward waits for the
            // Ads_ValuePack event that the ad manager is expected to raise.
            if (isFreeValuePack)
            {
                ValuePackReward();
            }
            else
            {
                AdMgr.ShowRewardAd(AdsConst.VALUE_PACK);
            }
        }
        else
        {
            UIMgr.Instance.ShowTip("超值礼包已领取", true);
        }
    }
    /// <summary>
    /// Runs either from a free click or from the Ads_ValuePack event. It marks the pack claimed,
    /// shows an asset confirmation of (1, 200), adds six boxes and redraws the button.
    /// </summary>
    private void ValuePackReward()
    {
        AudioMgr.Instance.PlayAudio("reward");
        DailyMgr.Instance.ClaimDailyValuePack();
        UIMgr.Instance.ShowAssetConfirm(1, 200);
        NodeCellBackArray.Instance.AddNoramlBox(6);
        RefreshValuePackBtn();
    }
    private void ClickGiftPackAtNoon()
    {
        if (DailyMgr.Instance.DailyGiftPackStateAtNoon == 0)
        {
            // The time window is checked before the ad is shown, so outside noon the click only
            // shows a tip and no ad is started.
            if (DailyMgr.Instance.IsNoon())
            {
                AdMgr.ShowRewardAd(AdsConst.GIFT_PACK_NOON);   
            }
            else
            {
                UIMgr.Instance.ShowTip("时间未到", true);
            }
        }
        else
        {
            UIMgr.Instance.ShowTip("午间礼包已领取", true);
        }
    }
    private void ClickGiftPackAtNight()
    {
        if (DailyMgr.Instance.DailyGiftPackStateAtNight == 0)
        {
            if (DailyMgr.Instance.IsNight())
            {
                AdMgr.ShowRewardAd(AdsConst.GIFT_PACK_NIGHT);
            }
            else
            {
                UIMgr.Instance.ShowTip("时间未到", true);
            }
        }
        else
        {
            UIMgr.Instance.ShowTip("晚间礼包已领取", true);
        }
    }
    /// <summary>
    /// Runs from the Ads_GiftPackNoon event. It claims the noon pack, shows an asset confirmation
    /// of (1, 20), adds six boxes and redraws the noon row.
    /// </summary>
    private void GiftPackRewardNoon()
    {
        AudioMgr.Instance.PlayAudio("reward");
        DailyMgr.Instance.ClaimDailyGiftPackAtNoon();
        UIMgr.Instance.ShowAssetConfirm(1, 20);
        NodeCellBackArray.Instance.AddNoramlBox(6);
        RefreshGiftPackAtNoon();
    }
    /// <summary>
    /// Same as the noon reward, but for the night pack and the Ads_GiftPackNight event.
    /// </summary>
    private void GiftPackRewardNight()
    {
        AudioMgr.Instance.PlayAudio("reward");
        DailyMgr.Instance.ClaimDailyGiftPackAtNight();
        UIMgr.Instance.ShowAssetConfirm(1, 20);
        NodeCellBackArray.Instance.AddNoramlBox(6);
        RefreshGiftPackAtNight();
    }
    private void ClickClose()
    {
        Close();
    }
    #endregion
    /// <summary>
    /// Links each ad-completion event to its reward method. RemoveEvent must remove the same
    /// delegates so that a closed view does not pay out again.
    /// </summary>
    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ads_ValuePack, ValuePackReward);
        EventCenter.AddListener(EventType.Ads_GiftPackNoon, GiftPackRewardNoon);
        EventCenter.AddListener(EventType.Ads_GiftPackNight, GiftPackRewardNight);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ads_ValuePack, ValuePackReward);
        EventCenter.RemoveListener(EventType.Ads_GiftPackNoon, GiftPackRewardNoon);
        EventCenter.RemoveListener(EventType.Ads_GiftPackNight, GiftPackRewardNight);
    }
}
