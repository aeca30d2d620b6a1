/*
 * Offers to move the player's rank up or down. Going up needs enough EXP. Going down needs a
 * rewarded ad, and the rank only drops when the Ads_ReduceRank event arrives. Rank 40 is treated
 * as the top and rank 1 as the bottom.
 */
using UnityEngine;

[BindPrefab(Paths.VIEW_CHANGE_OF_RANK)]
public class ViewChangeOfRank : ViewBase
{
    public override void InitBtn()
    {
        Util.Get("node/btn_close").AddListener(ClickClose);
        Util.Get("node/btn_upgrade").AddListener(ClickBtnUpgradeRank);
        Util.Get("node/btn_reduce").AddListener(ClickBtnReduceRank);
    }

    public override void Enable()
    {
        UMMgr.UMEvent("video", "Reduce_rank_show");
        Util.Get("node/img_bg/tmp_powernum1").Tmp.text = Tool.GetNumStr(NormalSingleton<AssetMgr>.Instance.GetPower());
        // Below rank 40 this shows the next rank's required power. At rank 40 there is no next
        // rank, so it shows "???".
        Util.Get("node/img_bg/tmp_powernum2").Tmp.text = NormalSingleton<CensusMgr>.Instance.DataRank.lv < 40 ? Tool.GetNumStr(NormalSingleton<CensusMgr>.Instance.GetNextRankData().rightPower) : "???";
    }

    private void ClickClose()
    {
        Close();
    }

    private void ClickBtnUpgradeRank()
    {
        if (NormalSingleton<CensusMgr>.Instance.EXP >= NormalSingleton<CensusMgr>.Instance.DataRank.NextExp)
        {
            Debug.Log("段位提升");
            // The view closes before the checks below, so each branch that follows shows its tip
            // or view with this dialog already gone.
            Close();
            if(NormalSingleton<CensusMgr>.Instance.DataRank.lv == 40)
            {
                NormalSingleton<UIMgr>.Instance.ShowTip("当前已是最高段位");
                return;
            }
            // When IsCurMaxRank is true, the upgrade goes through the upgrade-rank view instead of
            // changing the rank here.
            if (NormalSingleton<CensusMgr>.Instance.IsCurMaxRank())
            {
                NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_UPGRADE_RANK, 0);
            }
            else
            {
                NormalSingleton<CensusMgr>.Instance.ChangeRank(true);
            }
  
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.ShowTip("经验不足");
        }
    }


    private void ClickBtnReduceRank()
    {
        if (NormalSingleton<CensusMgr>.Instance.DataRank.lv > 1)
        {
            // The rank is not lowered here; ReduceRank runs only when the ad reports completion
            // through the event.
            AdMgr.ShowRewardAd(AdsConst.REDUCE_RANK);
            Close();
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.ShowTip("当前已是最低段位");
        }
    }

    private void ReduceRank()
    {
        Debug.Log("段位降低");
        NormalSingleton<CensusMgr>.Instance.ChangeRank(false);
    }

    public override void RegisterEvent()
    {
        EventCenter.AddListener(EventType.Ads_ReduceRank, ReduceRank);
    }

    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ads_ReduceRank, ReduceRank);
    }
}
