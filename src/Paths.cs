/// <summary>
/// 管理路径的类
/// </summary>
public class Paths
{
    /// <summary>
    /// A private instance field rather than a const, so static code cannot read it without an
    /// instance. The public folder consts spell the prefix out in full.
    /// </summary>
    private readonly string PREFAB_FOLDER = "Prefab/";
    public const string VIEW_FOLDER = "Prefab/View/";
    /// <summary>
    /// DG_FOLDER and DRAGON_FOLDER hold the same folder string, and DRAGON_ENEMY and DRAGON_PLANT
    /// below extend it.
    /// </summary>
    public const string DG_FOLDER = "Prefab/Dragon/";
    public const string VIEW_COMMON_FOLDER = "Prefab/View/Common/";
    public const string VIEW_NORMAL_FOLDER = "Prefab/View/Normal/";


    public const string POOL_FOLDER = "Prefab/Pool/";
    public const string DRAGON_FOLDER = "Prefab/Dragon/";

    //配置文件
    public const string CONFIG_FOLDER = "Config/";
    /// <summary>
    /// Nested under CONFIG_FOLDER.
    /// </summary>
    public const string DATA_LEVLE_FOLDER= "Config/Level/";

    public const string UI_RANK = "UI/Rank/";
    /// <summary>
    /// Unlike UI_RANK, UI_Plant and UI_BULLET do not end with a slash.
    /// </summary>
    public const string UI_Plant = "UI/Plant/tank";
    public const string UI_BULLET = "UI/Bullet/b_";


    #region Paths View
    //公共
    public const string VIEW_PARENT = "Prefab/View/Common/ViewParent";
    /// <summary>
    /// View prefab paths are written relative and without a file extension, and each full string
    /// must match where its prefab sits. VIEW_LOADING is the first view LaunchGame shows.
    /// </summary>
    public const string VIEW_MASK = "Prefab/View/Common/ViewMask";
    //一般
    public const string VIEW_LOADING = "Prefab/View/Normal/ViewLoading";
    public const string VIEW_HOME = "Prefab/View/Normal/ViewHome";
    public const string VIEW_SHOP = "Prefab/View/Normal/ViewShop";
    public const string VIEW_TASK = "Prefab/View/Normal/ViewTask";
    public const string VIEW_SIGNIN = "Prefab/View/Normal/ViewSignin";
    public const string VIEW_LUCKY = "Prefab/View/Normal/ViewLucky";
    public const string VIEW_OUTLINE = "Prefab/View/Normal/ViewOutline";
    public const string VIEW_ASSET_CONFIRM = "Prefab/View/Normal/ViewAssetConfirm";
    public const string VIEW_CHANGE_OF_RANK = "Prefab/View/Normal/ViewChangeOfRank";
    public const string VIEW_UPGRADE_RANK = "Prefab/View/Normal/ViewUpgradeRank";
    public const string VIEW_LIMITED_TIME_GIFT_PACK = "Prefab/View/Normal/ViewLimitedTimeGiftPack";
    public const string VIEW_SUPER_COMPOSE = "Prefab/View/Normal/ViewSuperCompose";
    public const string VIEW_ADS_AS = "Prefab/View/Normal/ViewAdsAS";
    public const string VIEW_ADS_AUTOMATIC = "Prefab/View/Normal/ViewAdsAutomatic";
    public const string VIEW_ADS_REWARDX5 = "Prefab/View/Normal/ViewAdsRewardx5";
    public const string VIEW_ADS_FREE_GEM = "Prefab/View/Normal/ViewAdsFreeGem";
    public const string VIEW_SETTING = "Prefab/View/Normal/ViewSetting";
    public const string VIEW_UNLOCK_PLANT = "Prefab/View/Normal/ViewUnlockPlant";
    public const string VIEW_COIN_BOX = "Prefab/View/Normal/ViewCoinBox";
    //节点
    public const string NODE_ENEMY_GENERATOR = "Prefab/View/Node/NodeEnemyGenerator";
    /// <summary>
    /// Node prefabs sit under Prefab/View/Node/, which has no folder constant of its own.
    /// </summary>
    public const string NODE_CELL = "Prefab/View/Node/NodeCell";
    public const string NODE_CELL_SHOP = "Prefab/View/Node/NodeCellShop";
    public const string NODE_CELL_CARD = "Prefab/View/Node/NodeCellCard";
    public const string NODE_CELL_TASK = "Prefab/View/Node/NodeCellTask";
    public const string NODE_CELL_ACHIEVE = "Prefab/View/Node/NodeCellAchieve";

    //池的对象名
    public const string POOL_NODE_PLANT = "NodePlant";
    /// <summary>
    /// Pool entries are bare object names, not paths, unlike the other constants here.
    /// </summary>
    public const string POOL_NODE_ENEMY = "NodeEnemy";
    public const string POOL_BULLET = "Bullet";
    public const string POOL_BULLET_GROUP = "BulletGroup";
    public const string POOL_NODE_BOX = "NodeBox";
    public const string POOL_COIN_BOX = "CoinBox";
    public const string POOL_BOX1 = "Box1";
    public const string POOL_BOX2 = "Box2";
    public const string POOL_REWARD_TIP = "NodeRewardTip";


    //龙骨特效
    public const string DRAGON_ENEMY = "Prefab/Dragon/Enemy/";
    /// <summary>
    /// Folder paths ending in a slash, under the same Dragon folder as DG_FOLDER.
    /// </summary>
    public const string DRAGON_PLANT = "Prefab/Dragon/Plant/";
    #endregion 

    

}
