/*
 * Keeps the player's assets in the DataMgr save store: coins, gems, the plant level in each board
 * cell, per-level purchase counts, boost end times, free-use counts, box counts and card levels.
 * Nearly every getter reads its key from DataMgr afresh, and each change reads the value, alters
 * it and writes it back, with most changes then broadcasting an EventCenter event so listeners
 * refresh. Init seeds every key on a first login. Plant prices combine the stored purchase counts
 * with the discount card level and the current rank from CensusMgr. The coin-wave total lives only
 * in a field and is never written to the save.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家资产管理器：金币、钻石、格子、购买次数、加成时间、免费次数、宝箱和卡片。
/// Everything is read from and written to DataMgr on each access, so a wiped save is seen at once.
/// </summary>
public class AssetMgr : NormalSingleton<AssetMgr>
{
    /// <summary>
    /// Front row: one row of five. Back grid: three rows of five (NodeCellBackArray lays out rows of
    /// five from index 0).
    /// </summary>
    private const int COUNT_FRONT_CELL = 5;
    private const int COUNT_BACK_CELL = 15;
    //每次购买后同级植物的涨价比例
    private const double RATIO_BUY_TIMES = 1.08;

    /// <summary>
    /// 本次金币尸潮累计的金币，波次结束时由确认界面发放。The wave itself is not saved (GameMgr.IsRewardWave
    /// is a runtime flag), so neither is its total.
    /// </summary>
    private double _coinRewardWave;

    /// <summary>
    /// 初始化：新存档写入初始资产
    /// </summary>
    public void Init()
    {
        // IsFirstLogin marks the save on every read, so it is read here once and nowhere else.
        if (NormalSingleton<UserMgr>.Instance.IsFirstLogin)
        {
            // These starting values are written only on a first login; on any later Init the
            // stored assets are left as they are.
            NormalSingleton<DataMgr>.Instance.Set<double>(KeyConst.COIN, 1000);
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.GEM, 20);
            NormalSingleton<DataMgr>.Instance.Set(KeyConst.LIST_FRONT_CELL, NewCellList(COUNT_FRONT_CELL));
            NormalSingleton<DataMgr>.Instance.Set(KeyConst.LIST_BACK_CELL, NewCellList(COUNT_BACK_CELL));
            NormalSingleton<DataMgr>.Instance.Set(KeyConst.DIC_BUY_TIMES, new Dictionary<int, int>());
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.DISCOUNT_CARD_LV, 0);
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.ATTACK_CARD_LV, 0);
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.FREE_AS_COUNT, 1);
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.FREE_AUTOMATIC_COUNT, 1);
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.FREE_REWARDX5_COUNT, 1);
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.RANK_BOX_COUNT, 3);
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.COIN_BOX_COUNT, 0);
            // A stored end time of 0 is already in the past, so on first use AddTime counts each
            // boost from now.
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.TS_TARGET_AS, 0);
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.TS_TARGET_AUTOMATIC, 0);
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.TS_TARGET_REWARD_X5, 0);
        }
        // This reset runs on every Init, not only on a first login, because the wave total is kept
        // in memory only.
        _coinRewardWave = 0;
    }

    #region 金币 钻石
    /// <summary>
    /// 金币
    /// </summary>
    public double Coin
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<double>(KeyConst.COIN);
        }
    }

    /// <summary>
    /// 改变金币，负数为消耗
    /// </summary>
    public void ChangeCoin(double num)
    {
        // The new sum is stored as it is, and nothing here keeps it above zero, so a spend needs
        // to be checked against Coin before this call. The broadcast comes after the write, so
        // listeners that read Coin see the new balance.
        NormalSingleton<DataMgr>.Instance.Set<double>(KeyConst.COIN, Coin + num);
        EventCenter.Broadcast(EventType.ChangeCoin);
    }

    /// <summary>
    /// 钻石
    /// </summary>
    public int Gem
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.GEM);
        }
    }

    /// <summary>
    /// 改变钻石，负数为消耗
    /// </summary>
    public void ChangeGem(int num)
    {
        // Works like ChangeCoin: there is no lower bound, and ChangeGem is broadcast after the
        // store.
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.GEM, Gem + num);
        EventCenter.Broadcast(EventType.ChangeGem);
    }
    #endregion

    #region 格子
    /// <summary>
    /// 前排格子的植物等级，0为空
    /// </summary>
    public List<int> ListFrontCell
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<List<int>>(KeyConst.LIST_FRONT_CELL);
        }
    }

    /// <summary>
    /// 后排格子的植物等级，0为空
    /// </summary>
    public List<int> ListBackCell
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<List<int>>(KeyConst.LIST_BACK_CELL);
        }
    }

    public void ChangeListFrontCell(int index, int lv)
    {
        // Read, change one slot, write back. Index must be 0..4, or the List indexer throws
        // ArgumentOutOfRangeException. A level of 0 empties the cell. No event is broadcast, so
        // the caller refreshes any view itself.
        List<int> list = ListFrontCell;
        list[index] = lv;
        NormalSingleton<DataMgr>.Instance.Set(KeyConst.LIST_FRONT_CELL, list);
    }

    /// <summary>
    /// Same read-change-write pattern as the front row, with the index in 0..14.
    /// </summary>
    public void ChangeListBackCell(int index, int lv)
    {
        List<int> list = ListBackCell;
        list[index] = lv;
        NormalSingleton<DataMgr>.Instance.Set(KeyConst.LIST_BACK_CELL, list);
    }

    /// <summary>
    /// Builds count zeros, which is a row of empty cells. For example, 5 gives [0,0,0,0,0].
    /// </summary>
    private List<int> NewCellList(int count)
    {
        List<int> list = new List<int>();
        for (int i = 0; i < count; i++)
        {
            list.Add(0);
        }
        return list;
    }
    #endregion

    #region 价格
    /// <summary>
    /// 各等级植物的购买次数
    /// </summary>
    private Dictionary<int, int> DicBuyTimes
    {
        get
        {
            Dictionary<int, int> dic = NormalSingleton<DataMgr>.Instance.Get<Dictionary<int, int>>(KeyConst.DIC_BUY_TIMES);
            // A missing key yields a fresh empty dictionary, so every level then counts as never
            // bought. That empty dictionary is saved only once ChangeDicBuyTimes records a buy.
            return dic ?? new Dictionary<int, int>();
        }
    }

    /// <summary>
    /// 记录一次该等级植物的购买
    /// </summary>
    public void ChangeDicBuyTimes(int lv)
    {
        // The first buy of a level adds the entry with 1. Later buys raise it by one, and the
        // whole dictionary is stored again.
        Dictionary<int, int> dic = DicBuyTimes;
        if (dic.ContainsKey(lv))
        {
            dic[lv]++;
        }
        else
        {
            dic.Add(lv, 1);
        }
        NormalSingleton<DataMgr>.Instance.Set(KeyConst.DIC_BUY_TIMES, dic);
    }

    /// <summary>
    /// Coin price of a plant: the table price raised 8% per earlier buy of that level, lowered by
    /// the discount card and by the current rank's costSubRate.
    /// </summary>
    public double GetPriceByLv(int lv)
    {
        // Dictionary lookup, so a level that is not in the plant config throws
        // KeyNotFoundException.
        DataPlant data = NormalSingleton<ConfigDataMgr>.Instance.dic_dataPlants[lv];
        Dictionary<int, int> dic = DicBuyTimes;
        int buyTimes = dic.ContainsKey(lv) ? dic[lv] : 0;
        // Worked example: table price 100, bought 3 times before, gives 100 × 1.08³ = 125.9712.
        double price = data.price * Math.Pow(RATIO_BUY_TIMES, buyTimes);
        //打折卡
        price *= NormalSingleton<ConfigDataMgr>.Instance.GetDiscountRatioByLv(DiscountCardLv);
        //段位减少花费
        price *= 1 - NormalSingleton<CensusMgr>.Instance.DataRank.costSubRate;
        // Continuing the example with a discount ratio of 0.9 and a costSubRate of 0.1: 125.9712 ×
        // 0.9 × 0.9 ≈ 102.04.
        return price;
    }

    /// <summary>
    /// 折合成1级植物的单价：一株lv级植物等于2^(lv-1)株1级植物
    /// </summary>
    public double GetAveragePriceByLv(int lv)
    {
        // Divides by the count of level-1 plants it stands for, so prices of different levels can
        // be compared. For example, a level-3 price of 400 gives 400 / 4 = 100.
        return GetPriceByLv(lv) / Math.Pow(2, lv - 1);
    }

    /// <summary>
    /// 0 locked, 1 bought with coins, 2 bought with gems (priceStars), from the highest level reached.
    /// </summary>
    public int GetPlantUnlockState(int lv)
    {
        int curMax = NormalSingleton<CensusMgr>.Instance.CurMaxPlantLv;
        // The coin cap is five levels below the highest level reached, but never below 1. With
        // curMax 10: levels 1–5 return 1, levels 6–8 return 2, and 9 and up return 0. With curMax
        // 3 the cap is 1 and curMax − 2 is 1, so no level returns 2.
        int maxCoinLv = curMax - 5 > 1 ? curMax - 5 : 1;
        if (lv <= maxCoinLv)
        {
            return 1;
        }
        if (lv <= curMax - 2)
        {
            return 2;
        }
        return 0;
    }
    #endregion

    #region 战力 收益
    /// <summary>
    /// 战斗力：前后排所有植物的战力之和
    /// </summary>
    public double GetPower()
    {
        double power = 0;
        Dictionary<int, DataPlant> dic = NormalSingleton<ConfigDataMgr>.Instance.dic_dataPlants;
        // The front list is copied first so AddRange cannot append back-row entries to the list
        // DataMgr returned. Empty cells (0) add nothing.
        List<int> cells = new List<int>(ListFrontCell);
        cells.AddRange(ListBackCell);
        for (int i = 0; i < cells.Count; i++)
        {
            if (cells[i] > 0)
            {
                power += dic[cells[i]].power;
            }
        }
        return power;
    }

    /// <summary>
    /// 按时长计算金币收益：时长/3600s*每小时离线收益，与离线收益一致
    /// </summary>
    public double GetCoinByTime(double seconds)
    {
        // 3600f is a float, but dividing the double seconds by it gives a double. Example: 1800 s
        // with offlineMoney 600 gives 300 coins.
        return seconds / 3600f * NormalSingleton<CensusMgr>.Instance.DataRank.offlineMoney;
    }
    #endregion

    #region 加成时间
    /// <summary>
    /// 双攻结束时间戳
    /// </summary>
    public int TS_TargetAS
    {
        // End times share Tool.GetCurTime's clock. A boost is running while its end time is
        // greater than that clock.
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.TS_TARGET_AS);
        }
    }

    /// <summary>
    /// 自动合成结束时间戳
    /// </summary>
    public int TS_TargetAutomatic
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.TS_TARGET_AUTOMATIC);
        }
    }

    /// <summary>
    /// 收益x5结束时间戳
    /// </summary>
    public int TS_Target5xReward
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.TS_TARGET_REWARD_X5);
        }
    }

    public void AddASTime(int seconds)
    {
        // Each Add… method stores the end time worked out by AddTime and then broadcasts that
        // boost's own event.
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.TS_TARGET_AS, AddTime(TS_TargetAS, seconds));
        EventCenter.Broadcast(EventType.ChangeAS);
    }

    public void AddAutomaticTime(int seconds)
    {
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.TS_TARGET_AUTOMATIC, AddTime(TS_TargetAutomatic, seconds));
        EventCenter.Broadcast(EventType.ChangeAutomatic);
    }

    public void AddRewardx5Time(int seconds)
    {
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.TS_TARGET_REWARD_X5, AddTime(TS_Target5xReward, seconds));
        EventCenter.Broadcast(EventType.Change5xReward);
    }

    /// <summary>
    /// A running boost is extended from its end; an expired one starts again from now.
    /// </summary>
    private int AddTime(int target, int seconds)
    {
        int now = Tool.GetCurTime();
        // Example with now = 1000 and 600 added: an end time of 1300 becomes 1900, but an end time
        // of 800 becomes 1600.
        return (target > now ? target : now) + seconds;
    }
    #endregion

    #region 免费次数
    /// <summary>
    /// A new save seeds each free count with 1.
    /// </summary>
    public int FreeASCount
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.FREE_AS_COUNT);
        }
    }

    public int FreeAutomaticCount
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.FREE_AUTOMATIC_COUNT);
        }
    }

    public int FreeRewardx5Count
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.FREE_REWARDX5_COUNT);
        }
    }

    public void AddFreeASCount()
    {
        ChangeCount(KeyConst.FREE_AS_COUNT, 1);
        EventCenter.Broadcast(EventType.ChangeFreeASCount);
    }

    public void ConsumeFreeASCount()
    {
        // The Consume methods take one unit without checking for zero, so a count can go negative
        // unless it is tested above 0 first.
        ChangeCount(KeyConst.FREE_AS_COUNT, -1);
        EventCenter.Broadcast(EventType.ChangeFreeASCount);
    }

    public void AddFreeAutomaticCount()
    {
        ChangeCount(KeyConst.FREE_AUTOMATIC_COUNT, 1);
        EventCenter.Broadcast(EventType.ChangeFreeAutomaticCount);
    }

    public void ConsumeFreeAutomaticCount()
    {
        ChangeCount(KeyConst.FREE_AUTOMATIC_COUNT, -1);
        EventCenter.Broadcast(EventType.ChangeFreeAutomaticCount);
    }

    public void AddFreeRewardx5Count()
    {
        ChangeCount(KeyConst.FREE_REWARDX5_COUNT, 1);
        EventCenter.Broadcast(EventType.ChangeFreeRewardx5Count);
    }

    public void ConsumeFreeRewardx5Count()
    {
        ChangeCount(KeyConst.FREE_REWARDX5_COUNT, -1);
        EventCenter.Broadcast(EventType.ChangeFreeRewardx5Count);
    }

    private void ChangeCount(string key, int num)
    {
        // Shared read-add-write for the free counts, the box counts and the two card levels. It
        // sends no event, so each public caller broadcasts its own.
        NormalSingleton<DataMgr>.Instance.Set<int>(key, NormalSingleton<DataMgr>.Instance.Get<int>(key) + num);
    }
    #endregion

    #region 宝箱
    /// <summary>
    /// 段位宝箱数量
    /// </summary>
    public int RankBoxCount
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.RANK_BOX_COUNT);
        }
    }

    public void ConsumeRankBoxCount()
    {
        ChangeCount(KeyConst.RANK_BOX_COUNT, -1);
        EventCenter.Broadcast(EventType.ChangeRankBoxCount);
    }

    /// <summary>
    /// 金币宝箱数量
    /// </summary>
    public int CoinBoxCount
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.COIN_BOX_COUNT);
        }
    }

    public void AddCoinBoxCount()
    {
        ChangeCount(KeyConst.COIN_BOX_COUNT, 1);
        EventCenter.Broadcast(EventType.ChangeCoinBoxCount);
    }

    /// <summary>
    /// 领取后清空金币宝箱
    /// </summary>
    public void RefreshCoinBoxCount()
    {
        // Sets the count straight to 0 instead of subtracting, so every stored coin box is cleared
        // at once.
        NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.COIN_BOX_COUNT, 0);
        EventCenter.Broadcast(EventType.ChangeCoinBoxCount);
    }
    #endregion

    #region 卡片
    /// <summary>
    /// 打折卡等级，0为没有
    /// </summary>
    public int DiscountCardLv
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.DISCOUNT_CARD_LV);
        }
    }

    /// <summary>
    /// 攻击卡等级，0为没有
    /// </summary>
    public int AttackCardLv
    {
        get
        {
            return NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.ATTACK_CARD_LV);
        }
    }

    /// <summary>
    /// 打折卡升一级
    /// </summary>
    public void ChangeDiscountCardLv()
    {
        // No upper level is checked here. The stored level feeds GetDiscountRatioByLv in
        // GetPriceByLv, and AttackCardLv feeds GetAttackRatioByLv in Bullet.Init.
        ChangeCount(KeyConst.DISCOUNT_CARD_LV, 1);
        EventCenter.Broadcast(EventType.ChangeDiscountCardLv);
    }

    /// <summary>
    /// 攻击卡升一级
    /// </summary>
    public void ChangeAttackCardLv()
    {
        ChangeCount(KeyConst.ATTACK_CARD_LV, 1);
        EventCenter.Broadcast(EventType.ChangeAttackCardLv);
    }
    #endregion

    #region 金币尸潮
    /// <summary>
    /// 本次金币尸潮累计的金币
    /// </summary>
    public double Coin_RewardWave
    {
        get
        {
            // Read from the field, not DataMgr, so the total is lost if the game restarts during a
            // wave.
            return _coinRewardWave;
        }
    }

    /// <summary>
    /// 尸潮开始时清零
    /// </summary>
    public void RefreshRewardWaveCoin()
    {
        _coinRewardWave = 0;
    }

    /// <summary>
    /// 击杀尸潮敌人累计金币
    /// </summary>
    public void ChangeRewardWaveCoin(double num)
    {
        // Only adds to the total. The total is cleared by RefreshRewardWaveCoin or Init.
        _coinRewardWave += num;
    }
    #endregion
}
