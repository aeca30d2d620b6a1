using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Rules of the game's managers and battle pieces, called in-process on a wiped save.</summary>
[Collection("Game")]
public class GameRuleTests
{
    readonly GameFixture m_Game;

    public GameRuleTests(GameFixture game)
    {
        m_Game = game;
    }

    static ConfigDataMgr Config => NormalSingleton<ConfigDataMgr>.Instance;
    static AssetMgr Asset => NormalSingleton<AssetMgr>.Instance;
    static CensusMgr Census => NormalSingleton<CensusMgr>.Instance;
    static DailyMgr Daily => NormalSingleton<DailyMgr>.Instance;
    static DataMgr Data => NormalSingleton<DataMgr>.Instance;

    static void Near(double expected, double actual) => Assert.Equal(expected, actual, Math.Abs(expected) * 1e-5);

    [Fact]
    public void PlantPriceRisesWithBuysAndFallsWithDiscountAndRank()
    {
        GameFixture.NewSave();
        double basePrice = Config.dic_dataPlants[3].price;
        Near(basePrice, Asset.GetPriceByLv(3));

        Asset.ChangeDicBuyTimes(3);
        Asset.ChangeDicBuyTimes(3);
        double price = basePrice * 1.08 * 1.08;
        Near(price, Asset.GetPriceByLv(3));
        Near(Config.dic_dataPlants[2].price, Asset.GetPriceByLv(2));

        Asset.ChangeDiscountCardLv();
        Asset.ChangeDiscountCardLv();
        price *= 1 - Config.dic_dataCards["1"][1].rate;
        Near(price, Asset.GetPriceByLv(3));

        Census.ChangeRank(true);
        float costSubRate = Config.list_dataRanks[1].costSubRate;
        Assert.True(costSubRate > 0);
        price *= 1 - costSubRate;
        Near(price, Asset.GetPriceByLv(3));
        Near(price / 4, Asset.GetAveragePriceByLv(3));
        Near(Asset.GetPriceByLv(5) / 16, Asset.GetAveragePriceByLv(5));
    }

    [Fact]
    public void PlantUnlockStateFollowsTheHighestLevel()
    {
        GameFixture.NewSave();
        Assert.Equal(1, Asset.GetPlantUnlockState(1));
        Assert.Equal(0, Asset.GetPlantUnlockState(2));

        Census.ChangeSumGetCountDic(5);
        Assert.Equal(new[] { 1, 2, 2, 0, 0 }, Enumerable.Range(1, 5).Select(Asset.GetPlantUnlockState));

        Census.ChangeSumGetCountDic(10);
        Assert.Equal(new[] { 1, 2, 2, 2, 0, 0 }, Enumerable.Range(5, 6).Select(Asset.GetPlantUnlockState));
    }

    [Fact]
    public void NewDayResetsDailyCountsAndSameDayKeepsThem()
    {
        PlayerPrefs.DeleteAll();
        Census.Init();
        Asset.Init();
        Data.Set(KeyConst.TS_LAST_LOGIN_DAY, (int)DateTimeOffset.Now.ToUnixTimeSeconds());
        Data.Set(KeyConst.DAILY_LUCKY_COUNT, 2);
        Data.Set(KeyConst.DAILY_FREE_GEM_COUNT, 1);
        Data.Set(KeyConst.DAILY_REWARD_WAVE_COUNT, 0);
        Daily.ChangeDailyComposeCount();
        Daily.ChangeDailyADCount();
        Daily.ChangeDailyOnLineTime(120);
        Daily.ChangeDailyTaskClaimState(2);
        Daily.ClaimNoviceGiftPack();
        Daily.ClaimDailyValuePack();
        Daily.ClaimDailyGiftPackAtNoon();
        Daily.ClaimDailyGiftPackAtNight();
        Daily.ChangeWeeklySigninState();
        Data.Set(KeyConst.COUNT_SUM_LOGIN_DAY, 4);
        ActivityMgr activity = NormalSingleton<ActivityMgr>.Instance;
        activity.LuckyCount = 0;
        activity.TodayLuckyCount = 3;

        Daily.Init();
        Assert.Equal(new[] { 2, 1, 0 }, new[] { Daily.DailyLuckyCount, Daily.DailyFreeGemCount, Daily.DailyRewardWaveCount });
        Assert.Equal(1, Daily.GetDailyTaskCurCount(1));
        Assert.True(Daily.IsDailyTaskClaimed(2));
        Assert.Equal(1, Daily.DailyValuePackState);
        Assert.Equal(1, Daily.WeeklySigninState);
        Assert.Equal(4, Data.Get<int>(KeyConst.COUNT_SUM_LOGIN_DAY));
        Assert.Equal(3, activity.TodayLuckyCount);

        Data.Set(KeyConst.TS_LAST_LOGIN_DAY, (int)DateTimeOffset.Now.AddDays(-1).ToUnixTimeSeconds());
        Daily.Init();
        Assert.Equal(GameConst.MAX_LUCKY_COUNT, Daily.DailyLuckyCount);
        Assert.Equal(GameConst.MAX_FREE_GEM_COUNT, Daily.DailyFreeGemCount);
        Assert.Equal(GameConst.MAX_REWARD_WAVE_COUNT, Daily.DailyRewardWaveCount);
        Assert.Equal(new[] { 0, 0, 0 }, new[] { 1, 2, 3 }.Select(Daily.GetDailyTaskCurCount));
        Assert.Equal(TimeSpan.Zero, Daily.DailyOnLineTime);
        Assert.False(Daily.IsDailyTaskClaimed(2));
        Assert.Equal(0, Daily.DailyValuePackState);
        Assert.Equal(0, Daily.DailyGiftPackStateAtNoon);
        Assert.Equal(0, Daily.DailyGiftPackStateAtNight);
        Assert.Equal(0, Daily.WeeklySigninState);
        Assert.Equal(1, Daily.NoviceGiftPackState);
        Assert.Equal(5, Data.Get<int>(KeyConst.COUNT_SUM_LOGIN_DAY));
        Assert.Equal(1, activity.LuckyCount);
        Assert.Equal(0, activity.TodayLuckyCount);
        Assert.Equal(DateTime.Now.Date, DateTimeOffset.FromUnixTimeSeconds(Data.Get<int>(KeyConst.TS_LAST_LOGIN_DAY)).LocalDateTime.Date);
    }

    [Fact]
    public void RankStaysInRangeSpendsOldRankExpAndRaisesMaxRank()
    {
        GameFixture.NewSave();
        Census.ChangeRank(false);
        Assert.Equal(1, Census.DataRank.lv);
        Assert.Equal(2, Census.GetNextRankData().lv);
        Assert.True(Census.IsCurMaxRank());

        Census.AddEXP(100);
        float spent = Config.list_dataRanks[0].NextExp;
        Census.ChangeRank(true);
        Assert.Equal(2, Census.DataRank.lv);
        Assert.Same(Config.list_dataRanks[2], Census.GetNextRankData());
        Assert.Equal(100 - spent, Census.EXP, 3);
        Assert.Equal(2, Data.Get<int>(KeyConst.MAX_RANK));
        Assert.True(Census.IsCurMaxRank());

        Census.ChangeRank(false);
        Assert.Equal(1, Census.DataRank.lv);
        Assert.Equal(2, Data.Get<int>(KeyConst.MAX_RANK));
        Assert.False(Census.IsCurMaxRank());

        for (int i = 0; i < 45; i++) Census.ChangeRank(true);
        Assert.Equal(40, Census.DataRank.lv);
        Assert.Equal(40, Data.Get<int>(KeyConst.MAX_RANK));
        Assert.True(Census.IsCurMaxRank());
    }

    [Fact]
    public void NewHighestPlantLevelBroadcastsAndShowsUnlockView()
    {
        GameFixture.NewSave();
        NormalSingleton<UIMgr>.Instance.ViewParent.GetComponentInChildren<ViewUnlockPlant>(true)?.Hide();
        int raised = 0;
        CallBack onRaise = () => raised++;
        EventCenter.AddListener(EventType.ChangeMaxPlantLv, onRaise);
        try
        {
            Census.ChangeSumGetCountDic(1);
            Assert.Equal(0, raised);
            Assert.Null(UnlockView());

            Census.ChangeSumGetCountDic(3);
            Assert.Equal(1, raised);
            Assert.Equal(3, Census.CurMaxPlantLv);
            ViewUnlockPlant view = UnlockView();
            Assert.NotNull(view);
            Assert.Equal("3", view.transform.Find("node/tmp_lv").GetComponent<TMPro.TextMeshProUGUI>().text);

            view.Hide();
            Census.ChangeSumGetCountDic(3);
            Census.ChangeSumGetCountDic(2);
            Assert.Equal(1, raised);
            Assert.Null(UnlockView());
        }
        finally
        {
            EventCenter.RemoveListener(EventType.ChangeMaxPlantLv, onRaise);
        }
    }

    static ViewUnlockPlant UnlockView() => NormalSingleton<UIMgr>.Instance.ViewParent.GetComponentInChildren<ViewUnlockPlant>();

    [Fact]
    public void AchievementTiersFollowProgressAndClaims()
    {
        GameFixture.NewSave();
        var plants = Config.Dic_dataAchieves.Values.Single(g => g[0].type == 3);
        var kills = Config.Dic_dataAchieves.Values.Single(g => g[0].type == 2);
        var ranks = Config.Dic_dataAchieves.Values.Single(g => g[0].type == 1);
        int plantLv = plants[0].lv;
        Assert.False(Census.IsAchieveRed());

        for (int i = 1; i < plants[0].count; i++) Census.ChangeSumGetCountDic(1);
        Assert.Same(plants[0], Census.GetAchieveByLv(plantLv));
        Assert.Equal(plants[0].count - 1, Census.GetSumGetCount(plants[0]));
        Assert.False(Census.IsAchieveRed());
        Census.ChangeSumGetCountDic(1);
        Assert.True(Census.IsAchieveRed());

        Census.ChangeAchieveClaimedCount(plantLv);
        Assert.Same(plants[1], Census.GetAchieveByLv(plantLv));
        Assert.False(Census.IsAchieveRed());
        Assert.False(Census.IsAchieveClaimedAll(plantLv));
        for (int i = 1; i < plants.Count; i++) Census.ChangeAchieveClaimedCount(plantLv);
        Assert.True(Census.IsAchieveClaimedAll(plantLv));
        Census.ChangeAchieveClaimedCount(plantLv);
        Assert.True(Census.IsAchieveClaimedAll(plantLv));
        Assert.Same(plants[^1], Census.GetAchieveByLv(plantLv));

        for (int i = 0; i < 3; i++) Census.ChangeKillCount();
        Assert.Equal(3, Census.GetSumGetCount(kills[0]));

        Assert.Equal(1, Census.GetSumGetCount(ranks[0]));
        for (int i = 1; i < ranks[0].count; i++) Census.ChangeRank(true);
        Census.ChangeRank(false);
        Assert.Equal(ranks[0].count, Census.GetSumGetCount(ranks[0]));
        Assert.True(Census.IsAchieveRed());
    }

    [Fact]
    public void DailyTaskClaimableOnlyAtItsCountAndUntilClaimed()
    {
        GameFixture.NewSave();
        int composeCount = Config.dic_dataTasks[1].count;
        for (int i = 1; i < composeCount; i++) Daily.ChangeDailyComposeCount();
        Assert.False(Daily.IsDailyTaskCanClaim(1));
        Assert.False(Daily.IsTaskRed());
        Daily.ChangeDailyComposeCount();
        Assert.True(Daily.IsDailyTaskCanClaim(1));
        Assert.True(Daily.IsTaskRed());

        Daily.ChangeDailyTaskClaimState(1);
        Assert.True(Daily.IsDailyTaskClaimed(1));
        Assert.False(Daily.IsDailyTaskCanClaim(1));
        Assert.False(Daily.IsTaskRed());
        Assert.False(Daily.IsDailyTaskAllClaimed());

        for (int i = 0; i < Config.dic_dataTasks[2].count; i++) Daily.ChangeDailyADCount();
        Daily.ChangeDailyOnLineTime(Config.dic_dataTasks[3].count * 60 - 1);
        Assert.True(Daily.IsDailyTaskCanClaim(2));
        Assert.False(Daily.IsDailyTaskCanClaim(3));
        Daily.ChangeDailyOnLineTime(1);
        Assert.True(Daily.IsDailyTaskCanClaim(3));

        Daily.ChangeDailyTaskClaimState(2);
        Daily.ChangeDailyTaskClaimState(3);
        Assert.True(Daily.IsDailyTaskAllClaimed());
        Assert.False(Daily.IsTaskRed());
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(2, 2)]
    public void BulletHurtsWithCardAndRankBonusAndEndsAfterMaxHits(int maxAttackCount, int enemiesHit)
    {
        GameFixture.NewSave();
        Asset.ChangeAttackCardLv();
        Asset.ChangeAttackCardLv();
        Census.ChangeRank(true);
        NormalSingleton<PoolMgr>.Instance.init();
        const int enemyLv = 5;
        const double atk = 10;
        double damage = atk * (1 + Config.dic_dataCards["2"][1].rate) * (1 + Config.list_dataRanks[1].atkRate);
        double maxHp = Config.list_dataEnemies[enemyLv - 1].HP;
        Assert.True(damage < maxHp);

        Transform canvas = m_Game.Canvas.transform;
        GameObject[] enemies = { Spawn("NodeEnemy", canvas), Spawn("NodeEnemy", canvas) };
        foreach (GameObject enemy in enemies) enemy.GetComponent<NodeEnemy>().Init(enemyLv);
        GameObject bullet = Spawn("Bullet", canvas);
        bullet.GetComponent<Bullet>().Init(1, atk);
        bullet.transform.position = enemies[0].transform.position;
        GameMgr gameMgr = MonoSingleton<GameMgr>.Instance;
        gameMgr.MaxAttackCount = maxAttackCount;
        try
        {
            PlayerLoop.RunFrame();

            float[] fills = enemies.Select(e => e.transform.Find("img_hpbg/img_hp").GetComponent<Image>().fillAmount).ToArray();
            Assert.Equal(enemiesHit, fills.Count(f => f < 1));
            Assert.All(fills.Where(f => f < 1), f => Assert.Equal((float)(1 - damage / maxHp), f, 4));
            Assert.False(bullet.activeSelf);
            Assert.Same(bullet, NormalSingleton<PoolMgr>.Instance.OutPool("Bullet", canvas));
        }
        finally
        {
            gameMgr.MaxAttackCount = 1;
            foreach (GameObject enemy in enemies) UnityEngine.Object.DestroyImmediate(enemy);
            UnityEngine.Object.DestroyImmediate(bullet);
        }
    }

    static GameObject Spawn(string pooled, Transform canvas)
    {
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefab/Pool/" + pooled), canvas);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        return go;
    }
}
