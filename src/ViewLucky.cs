/*
 * Runs a six-sector lucky wheel. Each spin picks a sector by weight, spins the wheel to a random
 * angle inside that sector, and grants that sector's reward when the tween completes. The first
 * spin of the day is free; later spins start from a rewarded ad whose Ads_Lucky event calls
 * StartSpinning. A mask blocks input while the wheel turns.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
[BindPrefab(Paths.VIEW_LUCKY)]
public class ViewLucky : ViewBase
{
    private Transform node_wheel;
    /// <summary>
    /// One weight per sector. Its length sets the number of sectors, the sector angle and how many
    /// cells InitCell looks up.
    /// </summary>
    private int[] array_weight = new int[] { 10, 10, 10, 10, 10, 10 };
    /// <summary>
    /// Rows are indexed by sector. Cases 0 and 1 pass both values of their row to ShowAssetConfirm;
    /// case 3 uses only its second value as a box count; case 5 passes 0 and its second value; rows
    /// 2 and 4 are not read.
    /// </summary>
    private int[,] array_reward = new int[,] { { 1,20},{0,24 },{3,5 },{2,6 },{4,2}, { 0, 4 } };
    private List<NodeCellLucky> list_cell = new List<NodeCellLucky>();
    private int curRewardIndex;
    private int curAngle;
    public override void InitUI() 
    {
        node_wheel = Util.Get("node/img_wheel").Trans;
    }
    public override void InitBtn()
    {
        Util.Get("node/btn_close").AddListener(ClickClose);
        Util.Get("node/btn_claim").AddListener(ClickCliam);
    }
    public override void Init() 
    {
        InitCell();
    }
    public override void Enable() 
    {
        UMMgr.UMEvent("video", "Lucky_show");
        Refresh();
    }
    private void InitCell() 
    {
        for (int i = 0; i < array_weight.Length; i++)
        {
            // Expects wheel children named "0" to "5", each holding a NodeCellLucky, and gives
            // each cell its index.
            NodeCellLucky cell = node_wheel.Find(i+"/NodeCellLucky").GetComponent<NodeCellLucky>();
            cell.Init(i);
            list_cell.Add(cell);
        }
    }
    private void Refresh()
    {
        // The ad icon shows only when the count is below the maximum, so the button looks free
        // only while all spins remain.
        Util.Get("node/btn_claim/img_ad").SetActive(DailyMgr.Instance.DailyLuckyCount < GameConst.MAX_LUCKY_COUNT);
        Util.Get("node/btn_claim/tmp_free").Trans.localPosition = DailyMgr.Instance.DailyLuckyCount >= GameConst.MAX_LUCKY_COUNT ? new Vector3(0, 1) : new Vector3(36, 1);
        Util.Get("node/tmp_count").Tmp.text = $"免费次数 {DailyMgr.Instance.DailyLuckyCount}/{GameConst.MAX_LUCKY_COUNT}";
    }
    private void StartSpinning() 
    {
        // Spends a spin before the tween starts. The wheel is reset to 0 degrees so the computed
        // target angle is absolute.
        UIMgr.Instance.SetMask(true);
        DailyMgr.Instance.ChangeDailyLuckyCount();
        curRewardIndex = GetRandomIndexByWeight();
        curAngle = GetRandomAngleByIndex(curRewardIndex);
        Debug.Log($"奖励为第{curRewardIndex}个");
        node_wheel.transform.localRotation = Quaternion.Euler(0, 0, 0);
        // Spins for three seconds. FastBeyond360 makes it turn the full 6 to 9 turns rather than
        // the shortest path.
        node_wheel.DOLocalRotate(new Vector3(0, 0, curAngle), 3, RotateMode.FastBeyond360).SetEase(Ease.InOutQuart).OnComplete(()=> 
        { 
            Refresh();
            UIMgr.Instance.SetMask(false);
            AudioMgr.Instance.PlayAudio("reward");
            switch (curRewardIndex)
            {
                case 0:
                    UIMgr.Instance.ShowAssetConfirm(array_reward[0, 0], array_reward[0, 1]);
                    break;
                case 1:
                    UIMgr.Instance.ShowAssetConfirm(array_reward[1, 0], array_reward[1, 1]);
                    break;
                case 2:
                    UIMgr.Instance.ShowTip("5倍收益",true);
                    AssetMgr.Instance.AddRewardx5Time(180);
                    GameMgr.Instance.Rewardx5();
                    break;
                case 3:
                    UIMgr.Instance.ShowTip("6株植物", true);
                    NodeCellBackArray.Instance.AddNoramlBox(array_reward[3, 1]);
                    break;
                case 4:
                    UIMgr.Instance.ShowTip("攻速x2", true);
                    AssetMgr.Instance.AddASTime(180);
                    GameMgr.Instance.ASUP();
                    break;
                case 5:
                    UIMgr.Instance.ShowAssetConfirm(0, array_reward[5, 1]);
                    break;
            }
        });

    }
    #region 按键监听方法
    private void ClickClose()
    {
        Close();
    }
    private void ClickCliam()
    {
        // A count equal to the maximum means no spin has been used today, so that spin is free.
        // Any lower count above zero needs an ad.
        if (DailyMgr.Instance.DailyLuckyCount > 0)
        {
            if (DailyMgr.Instance.DailyLuckyCount == GameConst.MAX_LUCKY_COUNT)
            {
                StartSpinning();
            }
            else
            {
                AdMgr.ShowRewardAd(AdsConst.LUCKY);
            }
        }
        else
        {
            UIMgr.Instance.ShowTip("今日次数已用尽", true);
        }
    }
    #endregion
    public override void RegisterEvent() 
    {
        EventCenter.AddListener(EventType.Ads_Lucky, StartSpinning);
    }
    public override void RemoveEvent()
    {
        EventCenter.RemoveListener(EventType.Ads_Lucky, StartSpinning);
    }
    /// <summary>
    /// With six sectors the angle is 60, so sector 2 gives 90 + 5..54 + 360 × 6..9. With 30 and 7
    /// turns that is 2640, which lies within 25 degrees of 120 (sector 2 × 60) modulo 360.
    /// </summary>
    private int GetRandomAngleByIndex(int index)
    {
        int angle = 360 / array_weight.Length;
        return (int)((index - 0.5f) * angle + UnityEngine.Random.Range(5, angle-5) + 360 * UnityEngine.Random.Range(6,10));
    }
    private int GetRandomIndexByWeight() 
    {
        int index = 0;
        int sum = 0;
        for (int i = 0; i < array_weight.Length; i++)
        {
            sum += array_weight[i];
        }
        // With six weights of 10 the sum is 60. A draw of 25 passes the cumulative totals 10 and
        // 20 and stops at 30, returning index 2.
        int randomNum = UnityEngine.Random.Range(0, sum);
        int weight = 0;
        Debug.Log("随即权重" + randomNum);
        for (int i = 0; i < array_weight.Length; i++)
        {
            weight += array_weight[i];
            if (randomNum < weight) break;
            else index++;
        }
        return index;
    }
}
