/*
 * Tracks player progress in DataMgr: the current and highest rank, experience, the count of plants
 * obtained per level, kills, and claimed achievement tiers. The current rank picks the DataRank
 * config row that AssetMgr and Bullet read for price, income and attack bonuses. Progress changes
 * broadcast EventCenter events, including the task red-dot event. Achievement progress is worked
 * out when asked, from the highest rank, the kill total or the sum of plants obtained.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 玩家进度统计：段位、经验、植物收集、击杀和成就
/// </summary>
public class CensusMgr : NormalSingleton<CensusMgr>
{
    //最高段位
    private const int MAX_RANK_LV = 40;

    /// <summary>
    /// 初始化：段位从1开始
    /// </summary>
    public void Init()
    {
        // Raises any stored rank below 1 to 1, so DataRank's index Rank − 1 is never negative.
        if (Rank < 1)
        {
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.RANK, 1);
        }
        // Keeps MaxRank at or above Rank.
        if (MaxRank < Rank)
        {
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.MAX_RANK, Rank);
        }
    }

    #region 段位 经验
    /// <summary>
    /// 当前段位 1~40
    /// </summary>
    private int Rank
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.RANK);
        }
    }

    /// <summary>
    /// 达到过的最高段位
    /// </summary>
    private int MaxRank
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.MAX_RANK);
        }
    }

    /// <summary>
    /// 当前段位的配置
    /// </summary>
    public DataRank DataRank
    {
        get
        {
            // Rank 1 reads index 0, so rank 40 needs a list of at least 40 rows.
            return NormalSingleton<ConfigDataMgr>.Instance.list_dataRanks[Rank - 1];
        }
    }

    /// <summary>
    /// 下一段位的配置
    /// </summary>
    public DataRank GetNextRankData()
    {
        // Index Rank is the row after the current one, so at rank 40 it needs a 41st row in
        // list_dataRanks.
        return NormalSingleton<ConfigDataMgr>.Instance.list_dataRanks[Rank];
    }

    /// <summary>
    /// 是否处于达到过的最高段位
    /// </summary>
    public bool IsCurMaxRank()
    {
        return Rank == MaxRank;
    }

    /// <summary>
    /// 当前经验
    /// </summary>
    public float EXP
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<float>(KeyConst.EXP);
        }
    }

    public void AddEXP(float exp)
    {
        NormalSingleton<DataMgr>.Instance.Set<float>(KeyConst.EXP, EXP + exp);
        EventCenter.Broadcast(EventType.ChangeEXP);
    }

    /// <summary>
    /// Up spends the old rank's NextExp and raises the highest rank when passed; down only lowers
    /// the rank. The rank stays within 1..40.
    /// </summary>
    public void ChangeRank(bool up)
    {
        int rank = Rank;
        if (up)
        {
            if (rank < MAX_RANK_LV)
            {
                // DataRank is read before the rank rises, so the old rank's NextExp is spent.
                // Examples: EXP 150 with NextExp 100 keeps 50; EXP 80 is clamped to 0.
                float exp = EXP - DataRank.NextExp;
                NormalSingleton<DataMgr>.Instance.Set<float>(KeyConst.EXP, exp < 0 ? 0 : exp);
                rank++;
                NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.RANK, rank);
                // MaxRank only ever grows. A rank lost with ChangeRank(false) and won back does
                // not raise it again.
                if (rank > MaxRank)
                {
                    NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.MAX_RANK, rank);
                    //成就：段位
                    EventCenter.Broadcast(EventType.ChangTaskRedState);
                }
            }
        }
        else
        {
            if (rank > 1)
            {
                rank--;
                NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.RANK, rank);
            }
        }
        // Both events fire even when the rank is already at 1 or 40 and nothing changed.
        EventCenter.Broadcast(EventType.ChangeRank);
        EventCenter.Broadcast(EventType.ChangeEXP);
    }
    #endregion

    #region 植物收集 击杀
    /// <summary>
    /// 各等级植物获得的数量
    /// </summary>
    private Dictionary<int, int> DicSumGetCount
    {
        get
        {
            Dictionary<int, int> dic = NormalSingleton<DataMgr>.Instance.Get<Dictionary<int, int>>(KeyConst.COUNT_SUM_GET_DIC);
            // A missing key yields an empty dictionary, which is stored by the first
            // ChangeSumGetCountDic.
            return dic ?? new Dictionary<int, int>();
        }
    }

    /// <summary>
    /// 获得过的最高植物等级（新存档为1）
    /// </summary>
    public int CurMaxPlantLv
    {
        get
        {
            // Starts at 1 so a save with no records reports level 1. Levels whose count is 0 are
            // ignored.
            int max = 1;
            foreach (KeyValuePair<int, int> pair in DicSumGetCount)
            {
                if (pair.Value > 0 && pair.Key > max)
                {
                    max = pair.Key;
                }
            }
            return max;
        }
    }

    /// <summary>
    /// 记录获得一株lv级植物；新的最高等级时广播并弹出解锁界面
    /// </summary>
    public void ChangeSumGetCountDic(int lv)
    {
        // The old maximum is read before the write, so the unlock check compares against it.
        // Examples: with oldMax 5, getting a level 6 shows the unlock view; getting another level
        // 5 does not.
        int oldMax = CurMaxPlantLv;
        Dictionary<int, int> dic = DicSumGetCount;
        if (dic.ContainsKey(lv))
        {
            dic[lv]++;
        }
        else
        {
            dic.Add(lv, 1);
        }
        NormalSingleton<DataMgr>.Instance.Set(KeyConst.COUNT_SUM_GET_DIC, dic);
        //成就：获得植物
        EventCenter.Broadcast(EventType.ChangTaskRedState);
        if (lv > oldMax)
        {
            EventCenter.Broadcast(EventType.ChangeMaxPlantLv);
            NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_UNLOCK_PLANT, 0, false);
        }
    }

    /// <summary>
    /// 击杀数+1
    /// </summary>
    public void ChangeKillCount()
    {
        int count = NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.COUNT_SUM_KILL);
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.COUNT_SUM_KILL, count + 1);
        //成就：击杀
        EventCenter.Broadcast(EventType.ChangTaskRedState);
    }
    #endregion

    #region 成就
    /// <summary>
    /// 每组成就已领取的档数
    /// </summary>
    private Dictionary<int, int> DicAchieveClaimedCount
    {
        get
        {
            Dictionary<int, int> dic = NormalSingleton<DataMgr>.Instance.Get<Dictionary<int, int>>(KeyConst.COUNT_ACHIEVE_CLAIMED_DIC);
            return dic ?? new Dictionary<int, int>();
        }
    }

    private int GetAchieveClaimedCount(int lv)
    {
        Dictionary<int, int> dic = DicAchieveClaimedCount;
        return dic.ContainsKey(lv) ? dic[lv] : 0;
    }

    /// <summary>
    /// 该组的各档成就，按配置顺序
    /// </summary>
    private List<DataAchieve> GetAchieveTiers(int lv)
    {
        // Dictionary lookup, so an achievement group that is not in the config throws
        // KeyNotFoundException.
        return NormalSingleton<ConfigDataMgr>.Instance.Dic_dataAchieves[lv];
    }

    /// <summary>
    /// 该组当前的成就档（全部领取后为最后一档）
    /// </summary>
    public DataAchieve GetAchieveByLv(int lv)
    {
        List<DataAchieve> tiers = GetAchieveTiers(lv);
        int claimed = GetAchieveClaimedCount(lv);
        // The tier index is clamped to the last tier. With 3 tiers and 3 claimed, index 2 is
        // returned, so the last tier stays shown after everything is claimed.
        return tiers[claimed < tiers.Count ? claimed : tiers.Count - 1];
    }

    /// <summary>
    /// 成就进度：1-段位，2-击杀敌人，3-获得植物总数
    /// </summary>
    public int GetSumGetCount(DataAchieve data)
    {
        switch (data.type)
        {
            case 1:
                return MaxRank;
            case 2:
                return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.COUNT_SUM_KILL);
            case 3:
                // Sums the counts of every level through Linq, giving the total number of plants
                // ever obtained.
                return DicSumGetCount.Values.Sum();
            default:
                return 0;
        }
    }

    /// <summary>
    /// 该组成就是否全部领取
    /// </summary>
    public bool IsAchieveClaimedAll(int lv)
    {
        return GetAchieveClaimedCount(lv) >= GetAchieveTiers(lv).Count;
    }

    /// <summary>
    /// 领取该组的当前档
    /// </summary>
    public void ChangeAchieveClaimedCount(int lv)
    {
        Dictionary<int, int> dic = DicAchieveClaimedCount;
        int claimed = dic.ContainsKey(lv) ? dic[lv] : 0;
        // A claim beyond the last tier changes nothing, but the red-state event is still
        // broadcast.
        if (claimed < GetAchieveTiers(lv).Count)
        {
            dic[lv] = claimed + 1;
            NormalSingleton<DataMgr>.Instance.Set(KeyConst.COUNT_ACHIEVE_CLAIMED_DIC, dic);
        }
        EventCenter.Broadcast(EventType.ChangTaskRedState);
    }

    /// <summary>
    /// 是否有可领取的成就
    /// </summary>
    public bool IsAchieveRed()
    {
        // Returns true at the first group that is not fully claimed and whose progress reaches its
        // current tier's count. A group with every tier claimed is skipped.
        foreach (int lv in NormalSingleton<ConfigDataMgr>.Instance.Dic_dataAchieves.Keys)
        {
            if (IsAchieveClaimedAll(lv))
            {
                continue;
            }
            DataAchieve data = GetAchieveByLv(lv);
            if (GetSumGetCount(data) >= data.count)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}
