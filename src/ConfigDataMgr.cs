/*
 * Loads the game's JSON configuration tables from Resources at Init and keeps them in public lists
 * and dictionaries for other code to read. InitNameList fixes the table names and resets the
 * index. LoadConfigData then walks the names in order and hands each file's text to OnFileLoaded,
 * which deserializes it with Json.NET into that table's field. The data classes below mirror the
 * table rows, and some expose derived values that multiply a stored number by a ratio read live
 * from CensusMgr or GameMgr. GetDiscountRatioByLv and GetAttackRatioByLv turn a card level into a
 * multiplier from the Card table.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 配置数据管理器
/// </summary>
public class ConfigDataMgr : NormalSingleton<ConfigDataMgr>
{
    //红点列表
    public List<DataRed> list_red = new List<DataRed>();
    //完成成就列表
    public List<DataAchieve> list_dataAchieves = new List<DataAchieve>();
    //成就的Dic
    public Dictionary<int, List<DataAchieve>> Dic_dataAchieves = new Dictionary<int, List<DataAchieve>>();
    //Boss列表
    public List<DataBoss> list_dataBoss = new List<DataBoss>();
    //卡牌Dic
    public Dictionary<string, DataCard[]> dic_dataCards = new Dictionary<string, DataCard[]>();
    //敌人列表
    public List<DataEnemy> list_dataEnemies = new List<DataEnemy>();
    //植物Dic
    public Dictionary<int, DataPlant> dic_dataPlants = new Dictionary<int, DataPlant>();
    //植物列表
    public List<DataPlant> list_dataPlants = new List<DataPlant>();
    //Rank列表
    public List<DataRank> list_dataRanks = new List<DataRank>();
    //任务列表
    public List<DataTask> list_dataTasks = new List<DataTask>();
    //任务Dic
    public Dictionary<int, DataTask> dic_dataTasks = new Dictionary<int, DataTask>();

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init() {
        // InitNameList must run first because it builds the name list and sets idx to 0, which
        // LoadConfigData reads without checking.
        InitNameList();
        LoadConfigData();     
    }

    //下标
    int idx;
    ArrayList jsonNameList;
    /// <summary>
    /// 加载配置文件
    /// </summary>
    private void LoadConfigData() {
        // Each call loads one table and recurses until idx reaches the list count, so all eight
        // tables load synchronously inside one Init call.
        string jsonName = (string)jsonNameList[idx];
        //加载配置文件
        string path = Paths.CONFIG_FOLDER + jsonName;
        // Paths.CONFIG_FOLDER is prefixed to the bare table name; Resources.Load takes a path
        // without a file extension.
        Object json = Resources.Load(path);
        // If the asset is missing or not a TextAsset, the as cast yields null and reading text
        // throws, so the remaining tables are not loaded.
        string jsonData = (json as TextAsset).text;
        OnFileLoaded(jsonName, jsonData);
        idx++;
        if (idx < jsonNameList.Count)
        {
            LoadConfigData();
        }
    }
    /// <summary>
    /// 初始化所需表名
    /// </summary>
    private void InitNameList()
    {
        idx = 0;
        //所有加载的配置文件
        jsonNameList = new ArrayList();
        jsonNameList.Add("Achieve");
        jsonNameList.Add("Boss");
        jsonNameList.Add("Card");
        jsonNameList.Add("Enemy");
        jsonNameList.Add("Plant");
        jsonNameList.Add("Rank");
        jsonNameList.Add("Task");
        jsonNameList.Add("Red");
    }


    /// <summary>
    /// 加载文件
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="dataStr"></param>
    void OnFileLoaded(string fileName, string dataStr) {
        // Names with no matching case are ignored, and each matched case replaces the earlier data
        // for its table.
        switch (fileName) {
            case "Red":
                list_red = JsonConvert.DeserializeObject<List<DataRed>>(dataStr);
                break;
            case "Achieve":
                // The Achieve file, like Boss, Enemy, Plant and Rank, is a JSON object keyed by
                // strings; only its values are kept, so the keys are dropped.
                Dictionary<string, DataAchieve> dicAchieve = JsonConvert.DeserializeObject<Dictionary<string, DataAchieve>>(dataStr);
                list_dataAchieves = dicAchieve.Values.ToList();
                Dic_dataAchieves.Clear();
                for(int i = 0; i < list_dataAchieves.Count; i++)
                {
                    // Groups achievements by lv. The groups are rebuilt on each load, like the other
                    // tables.
                    if (Dic_dataAchieves.ContainsKey(list_dataAchieves[i].lv))
                    {
                        // For example, three achievements with lv 1, 1 and 2 give Dic_dataAchieves
                        // {1: [a, b], 2: [c]}.
                        Dic_dataAchieves[list_dataAchieves[i].lv].Add(list_dataAchieves[i]);
                    }
                    else
                    {
                        List<DataAchieve> tempArray = new List<DataAchieve>();
                        tempArray.Add(list_dataAchieves[i]);
                        // The first achievement of each level creates that level's group list.
                        Dic_dataAchieves.Add(list_dataAchieves[i].lv, tempArray);
                    }
                }
                break;
            case "Boss":
                Dictionary<string, DataBoss> bossList = JsonConvert.DeserializeObject<Dictionary<string, DataBoss>>(dataStr);
                list_dataBoss = bossList.Values.ToList();
                break;
            case "Card":
                // Card keeps its string keys, and each key maps to an array that the ratio getters
                // below index by level minus one.
                dic_dataCards = JsonConvert.DeserializeObject<Dictionary<string, DataCard[]>>(dataStr);
                break;
            case "Enemy":
                Dictionary<string,DataEnemy> dic_enemy = JsonConvert.DeserializeObject<Dictionary<string,DataEnemy>>(dataStr);
                list_dataEnemies = dic_enemy.Values.ToList(); 
                break;
            case "Plant":
                Dictionary<string,DataPlant> plantConfig = JsonConvert.DeserializeObject<Dictionary<string,DataPlant>>(dataStr);
                list_dataPlants = plantConfig.Values.ToList();
                // ToDictionary throws on a duplicate id, so plant ids must be unique; the same
                // holds for task ids below.
                dic_dataPlants = list_dataPlants.ToDictionary(item => item.id, value => value);
                break;
            case "Rank":
                Dictionary<string,DataRank> lvConfig = JsonConvert.DeserializeObject<Dictionary<string,DataRank>>(dataStr);
                list_dataRanks = lvConfig.Values.ToList();        
                break;
            case "Task":
                // The Red and Task files are JSON arrays rather than keyed objects.
                list_dataTasks = JsonConvert.DeserializeObject<List<DataTask>>(dataStr);
                dic_dataTasks = list_dataTasks.ToDictionary(listItem => listItem.id, listItem => listItem);
                break;
        
        }
    }

    /// <summary>
    /// 获得减少成本的比例
    /// </summary>
    /// <returns></returns>
    public float GetDiscountRatioByLv(int lv)
    {
        // A level of 0 or below returns 1, the neutral multiplier.
        if (lv <= 0)
            return 1.0f;
        // Reads entry lv - 1 of the array under key "1", so lv 2 with rate 0.1 at index 1 returns
        // 0.9; a level past the end of the array throws IndexOutOfRangeException.
        return 1.0f - dic_dataCards["1"][lv - 1].rate;
    }

    /// <summary>
    /// 获得增加攻击的比例
    /// </summary>
    /// <returns></returns>
    public float GetAttackRatioByLv(int lv)
    {
        if (lv <= 0)
            return 1.0f;
        // Uses the same lookup under key "2" but adds the rate, so lv 3 with rate 0.25 gives 1.25.
        return 1.0f + dic_dataCards["2"][lv - 1].rate;
    }
}

/// <summary>
/// 配置数据
/// </summary>
public class DataAchieve
{
    //成就id
    public int id { get; set; }
    //文字描述
    public string des { get; set; }
    //数量
    public int count { get; set; }
    //等级
    public int lv { get; set; }
    //奖励额
    public int reward { get; set; }
    //类型：1-关卡，2-击杀敌人，3-购买植物，4-消灭钢铁
    public int type { get; set; }

}

public class DataBoss
{
    //LvID
    public int lvId { get; set; }
    //排名
    public int rank { get; set; }
    //奖励星星数
    public int rewardStars { get; set; }
    //BossIDs
    public int[] bossIds { get; set; }
    //Boss比例
    public float[] bossSizes { get; set; }
    //BossX偏移
    public int[] bossX { get; set; }
    //BossY偏移
    public int[] bossY { get; set; }
    //Boss配怪只出现一种
    public int bossOnly { get; set; }
}
public class DataCard
{
    //数值
    public int lv { get; set; }
    //卡片名称
    public string name { get; set; }
    //增加比率
    public float rate { get; set; }
    //花费
    public int cost { get; set; }
    //描述
    public string desc { get; set; }
    //卡片类型
    public int type { get; set; }
}
public class DataEnemy
{
    //敌人id
    public int id { get; set; }
    //敌人名字
    public string name { get; set; }
    //血量
    public int hp { private get; set; }
    //奖励的类型
    public int rewardType { get; set; }
    //奖励的对象 spool_id
    public int objId { get; set; }
    //奖励的数量/百分比
    public int rewardNumber { private get; set; }
    //奖励的经验
    public int exp { get; set; }
    //外观
    public int skin { get; set; }

    /// <summary>
    /// 血量
    /// </summary>
    public double HP {
        // hp has only a private getter, so callers see it scaled by the current rank's
        // enemyHpRate; hp 100 at rate 1.5 gives 150.0.
        get {
            return hp* NormalSingleton<CensusMgr>.Instance.DataRank.enemyHpRate;
        }
    }

    /// <summary>
    /// 奖励的数量
    /// </summary>
    public float Reward {
        get {
            // Only reward type 1 is scaled by rewardMoneyRate, so rewardNumber 20 at rate 2 gives
            // 40; other types return the raw number.
            if (rewardType == 1)
                return rewardNumber * NormalSingleton<CensusMgr>.Instance.DataRank.rewardMoneyRate;
            else
                return rewardNumber;
        }
    }
}
public class DataPlant
{
    //植物id
    public int id { get; set; }
    //植物名字
    public string name { get; set; }
    //植物使用几级子弹
    public int bulletId { get; set; }
    //植物攻击力
    public double atk { get; set; }
    //攻速
    public float atkCD { get; set; }
    //旋转速度
    public int rotSpd { get; set; }
    //购买价格
    public double price { get; set; }
    //售价比例
    public float priceRate { get; set; }
    //合成比例
    public double composeRate { get; set; }
    //战斗力评分
    public double power { get; set; }
    //显示攻击力
    public int showAtk { get; set; }
    //显示攻速
    public int showSpd { get; set; }
    //奖励星星值
    public int rewardStars { get; set; }
    //购买所需星星值
    public int priceStars { get; set; }

    /// <summary>
    /// 修正后的攻速
    /// </summary>
    public float AS {
        get {
            // Multiplies the configured atkCD by GameMgr's AtkCDRatio on each read, so atkCD 2
            // with ratio 0.5 gives 1.
            return atkCD* MonoSingleton<GameMgr>.Instance.AtkCDRatio;
        }
    }
}
public class DataRank
{
    //等级lv
    public int lv { get; set; }
    //等级名称
    public string name { get; set; }
    //下一级经验
    public int nextExp { get; set; }
    //敌人组合
    public Dictionary<string, int> enemyGroup { get; set; }
    //每个组的总权重
    public int enemyGroupSumRate { get; set; }
    //敌人血量比例
    public float enemyHpRate { get; set; }
    //奖励金币比
    public float rewardMoneyRate { get; set; }
    //敌人移动速度
    public int enemyMoveSpd { get; set; }
    //奖励星星数量
    public int rewardStar { get; set; }
    //攻击比
    public float atkRate { get; set; }
    //成本比
    public float costSubRate { get; set; }
    //战力比
    public float rightPower { get; set; }
    //加速需星星
    public float spdUpCostStar { get; set; }
    //合并需星
    public float autoComposeCostStar { get; set; }
    //离线收益上限
    public float maxMoney2 { get; set; }
    //获得离线所需星星
    public float getMoney2CostStar { get; set; }
    //离线收益
    public float offlineMoney { get; set; }
    //加速所需星星
    public float offlineCostStar { get; set; }



    /// <summary>
    /// 下一级经验
    /// </summary>
    public float NextExp {
        get {
            // Logs the base value and ratio on every read before scaling; nextExp 100 at EXPRatio
            // 1.2 gives 120.
            Debug.Log(nextExp+"/"+MonoSingleton<GameMgr>.Instance.EXPRatio);
            return nextExp * MonoSingleton<GameMgr>.Instance.EXPRatio;
        }
    }
}
public class DataTask
{
    //任务id
    public int id { get; set; }
    //icon名字
    public string icon { get; set; }
    //描述
    public string des { get; set; }
    //次数
    public int count { get; set; }
    //奖励
    public float reward { get; set; }
    //奖励icon
    public string rewardIcon { get; set; }

}

/// <summary>
/// 红点刷新数值
/// </summary>
public class DataRed {
    public int id { get; set; }
    public int min { get; set; }
    public int max { get; set; }
}
