/*
 * Runs enemy waves across eight spawn points laid out in a row under this object. During each
 * unpaused frame, a timer counts toward the game's wave cooldown. When the cooldown is reached, a
 * random subset of four to eight points each pulls an enemy from the pool, and every spawned enemy
 * is added to a public list. A separate countdown runs only while fewer than six coin boxes exist,
 * and it sets how many enemies in the next wave get the coin-box level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EnemyGenerator : MonoSingleton<EnemyGenerator>
{

    private NodeEnemyGenerator[] array_generator;
    public List<NodeEnemy> list_Enemies;
    private int[] array_id = new int[8];
    private int enemyCount = 8;
    private int minEnemyCount = 4;
    /// <summary>
    /// Starts at 10, so the first wave comes 10 seconds before a full cooldown would end, or on the
    /// first unpaused frame if the cooldown is 10 or less.
    /// </summary>
    private float timer = 10;

    private float timer_coinWave = 5;//硬币箱子 刷怪时间
    /// <summary>
    /// Number of enemies in the next wave that spawn with the coin-box level; UpdateCoinWave sets
    /// it.
    /// </summary>
    private int coinBoxEnemyCount;
    private void Awake()
    {
        InitGeneratorList();
    }
    void Start()
    {
        list_Enemies = new List<NodeEnemy>();
    }
    private void InitGeneratorList()
    {
        array_generator = new NodeEnemyGenerator[8];
        for (int i = 0; i < 8; i++)
        {
            GameObject generator = NormalSingleton<LoadMgr>.Instance.LoadPrefab(Paths.NODE_ENEMY_GENERATOR, transform);
            // The x positions run from -315 in steps of 90, so index 7 sits at 315, and y rises by
            // 0.2 per index.
            generator.transform.localPosition = new Vector3(-315 + 90 * i, i * 0.2f);
            array_generator[i] = generator.GetComponent<NodeEnemyGenerator>();

        }
    }
    // Update is called once per frame
    public void Update()
    {
        if (MonoSingleton<GameMgr>.Instance.Pause) return;
        UpdateCoinWave();
        timer += Time.deltaTime;
        if (timer >= MonoSingleton<GameMgr>.Instance.EnemyWaveCD)
        {
            timer = 0;
            StartingWave();
        }
    }
    private void UpdateCoinWave()
    {
        if (NormalSingleton<AssetMgr>.Instance.CoinBoxCount < 6)//最高6个
        {
            timer_coinWave -= Time.deltaTime;
            if (timer_coinWave <= 0)
            {
                timer_coinWave = 240f;//每240秒 有一波怪带小飞机
                // Integer Random.Range excludes its upper bound, so this is 2 or 3, capped by the
                // room left below six boxes; for example, with 5 boxes it becomes 1.
                coinBoxEnemyCount = Mathf.Min(Random.Range(2, 4), 6 - NormalSingleton<AssetMgr>.Instance.CoinBoxCount);
            }
        }
    }
    private void StartingWave()
    {
        array_id = new int[] { 0, 1, 2, 3, 4, 5, 6, 7 };
        // Adding 1 to the exclusive upper bound lets every point be chosen, so the count ranges
        // from 4 to 8.
        enemyCount = Random.Range(minEnemyCount, array_generator.Length + 1);
        int[] ids = new int[enemyCount];
        ids = Tool.GetRandomChilds(array_id, enemyCount);
        int[] coinids = new int[coinBoxEnemyCount];
        coinids = Tool.GetRandomChilds(ids, coinBoxEnemyCount);//在刷过怪的位置上 随机
        for (int i = 0; i < array_generator.Length; i++)
        {
            if (System.Array.IndexOf(ids, i) != -1)
            {
                if (System.Array.IndexOf(coinids, i) != -1)
                {
                    SpawnEnemy(array_generator[i].transform, true);//在刷怪位置上 随机抽1或多个箱子
                }
                else
                {
                    SpawnEnemy(array_generator[i].transform);
                }
            }
        }
        // Clearing here limits a coin-box count to a single wave.
        coinBoxEnemyCount = 0;

    }
    private void SpawnEnemy(Transform parent, bool isCoinBoxEnemy = false)
    {
        GameObject enemy = NormalSingleton<PoolMgr>.Instance.OutPool(Paths.POOL_NODE_ENEMY, parent);
        enemy.transform.localPosition = Vector3.zero;
        enemy.GetComponent<NodeEnemy>().Init(GetRandomLv(isCoinBoxEnemy));
        list_Enemies.Add(enemy.GetComponent<NodeEnemy>());

    }

    /// <summary>
    /// 获得随机等级
    /// </summary>
    /// <returns></returns>
    private int GetRandomLv(bool isCoinBoxEnemy = false)
    {
        // A reward wave returns its level before the coin-box flag is checked, so it overrides
        // that flag.
        if (MonoSingleton<GameMgr>.Instance.IsRewardWave)
        {
            return 34;
        }
        if (isCoinBoxEnemy)
        {
            return 35;
        }
        //获得权重等级
        var keyList = NormalSingleton<CensusMgr>.Instance.DataRank.enemyGroup.Keys.ToList();
        //通过权重去字典里找
        int randIndex = Tool.GetRandomIndexByWeight(NormalSingleton<CensusMgr>.Instance.DataRank.enemyGroup.Values.ToList());
        //得到这个怪的ID == id是字典中权重的key
        return int.Parse(keyList[randIndex]);
    }
}
