/*
 * Drives the eight-slot lucky wheel. A click spends a free spin, or once free spins run out it
 * requests a rewarded ad, and the ad's completion event starts the same spin. The prize index is
 * fetched from ActivityMgr before the Move coroutine animates the highlight. GetReward hands that
 * prize to the parent ViewGetPhone one second after the spin stops. SetMask on the parent keeps
 * the shared click flag closed from the click until GetReward, so activity buttons are ignored
 * mid-spin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

/// <summary>
/// 幸运转盘界面
/// </summary>
public class NodeLuckyAC : UIUtilBase
{
    int animRound = 3;  //动画-圈 
    int rewardIndex = 0;      //奖励索引

    void Awake()
    {
        RegisterEvent();

        Util.Get("btn_start").AddListener(ClickLucky);

        InitCell();

        RefreshLuckyCount();
    }


    void OnEnable()
    {
        UMMgr.UMEvent("video", "AC_LuckyAD_show");
    }


    /// <summary>
    /// 初始化Cell
    /// </summary>
    private void InitCell()
    {
        // One cell is loaded under node_cell/i for each entry of LuckyTypeData, so the prefab
        // needs a matching child for every index.
        for(int i=0;i< NormalSingleton<ActivityMgr>.Instance.LuckyTypeData.Length; i++)
        {
            NormalSingleton<LoadMgr>.Instance.LoadPrefab(ActivityConst.NODE_LUCKY_CELL_AC, Util.Get("node_cell/" + i).Trans).GetComponent<NodeCellLuckyAC>().Init(i, NormalSingleton<ActivityMgr>.Instance.LuckyTypeData[i], NormalSingleton<ActivityMgr>.Instance.LuckyCountData[i]);
        }
    }



    /// <summary>
    /// 点击抽奖按钮
    /// </summary>
    void ClickLucky()
    {
        if (!NormalSingleton<ActivityMgr>.Instance.isCanClickBtn) return;

        if(NormalSingleton<ActivityMgr>.Instance.LuckyCount > 0)
        {
            NormalSingleton<ActivityMgr>.Instance.LuckyCount--;
            StartMove();
            GetComponentInParent<ViewGetPhone>().SetMask(true);
        }
        else
        {
            // With no free spins and three ad spins already used, the click does nothing and the
            // mask stays off.
            if(NormalSingleton<ActivityMgr>.Instance.LuckyCountByAd < 3)
            {
                AdMgr.ShowRewardAd(AdsConst.AC_LuckyAD);
                GetComponentInParent<ViewGetPhone>().SetMask(true);
            }
        }
    }


    /// <summary>
    /// 刷新次数
    /// </summary>
    private void RefreshLuckyCount()
    {
        string str = "";

        if(NormalSingleton<ActivityMgr>.Instance.LuckyCount > 0)
        {
            str = string.Format("当前剩余{0}次机会", NormalSingleton<ActivityMgr>.Instance.LuckyCount);
        }
        else
        {
            if(NormalSingleton<ActivityMgr>.Instance.LuckyCountByAd < 3)
            {
                str = "看视频抽1次";
            }
            else
            {
                str = string.Format("当前剩余{0}次机会", NormalSingleton<ActivityMgr>.Instance.LuckyCount);
            }
        }

        Util.Get("btn_start/text_btn").Text.text = str;
    }


    /// <summary>
    /// 开始滚动
    /// </summary>
    private void StartMove()
    {
        // The prize is decided before the animation starts, so Move only has to land on it.
        rewardIndex = NormalSingleton<ActivityMgr>.Instance.GetLukcyRewardIndex();
        StartCoroutine("Move");
    }


    /// <summary>
    /// 广告返回
    /// </summary>
    private void AC_LuckyAD()
    {
        NormalSingleton<ActivityMgr>.Instance.LuckyCountByAd++;
        StartMove();
    }



    /// <summary>
    /// UI刷新
    /// </summary>
    /// <returns></returns>
    IEnumerator Move()
    {
        EventCenter.Broadcast(EventType.AC_LuckySelectAnim, 0, false);
        float delay = 0.1f;
        // The loop runs 8*animRound+rewardIndex+1 steps: three full laps, then it stops on the
        // prize slot. With rewardIndex 2 it takes 27 steps, and the last step, i=26, highlights
        // 26%8=2 with the final flag set. The last eight steps slow down by 0.03 s each, from 0.05
        // s up to 0.26 s.
        for (int i = 0; i < 8 * animRound + rewardIndex + 1; i++)
        {
            delay = (8 * animRound + rewardIndex - i) < 8 ? (0.02f + 0.03f * (8 - (8 * animRound + rewardIndex - i))) : 0.1f;
            yield return new WaitForSeconds(delay);
            EventCenter.Broadcast(EventType.AC_LuckySelectAnim, i % 8, i == 8 * animRound + rewardIndex);
        }

        Invoke("GetReward", 1);
    }


    private void GetReward()
    {
        GetComponentInParent<ViewGetPhone>().SetMask(false);

        int type = NormalSingleton<ActivityMgr>.Instance.LuckyTypeData[rewardIndex];
        int count = NormalSingleton<ActivityMgr>.Instance.LuckyCountData[rewardIndex];
        GetComponentInParent<ViewGetPhone>().ShowConfirm(type, count);
    }

    private void RegisterEvent()
    {
        EventCenter.AddListener(EventType.AC_LuckyCountChange, RefreshLuckyCount);
        EventCenter.AddListener(EventType.AC_LuckyCountByAdChange, RefreshLuckyCount);
        EventCenter.AddListener(EventType.AC_LuckyAD, AC_LuckyAD);
    }


    private void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.AC_LuckyCountChange, RefreshLuckyCount);
        EventCenter.RemoveListener(EventType.AC_LuckyCountByAdChange, RefreshLuckyCount);
        EventCenter.RemoveListener(EventType.AC_LuckyAD, AC_LuckyAD);
    }


    void OnDestroy()
    {
        RemoveEvent();
    }
}
