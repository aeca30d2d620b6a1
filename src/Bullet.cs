using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 子弹：单发子弹在对象池 Prefab/Pool/Bullet 中，齐射子弹挂在 BulletGroup 的 bullets 上。
/// It hurts the enemies it touches and ends after GameMgr.MaxAttackCount hits or once off the
/// screen.
/// </summary>
public class Bullet : MonoBehaviour
{
    //超出画布多远算飞出屏幕
    private const float OUT_SCREEN_OFFSET = 100;

    private double damage;
    private int attackCount;
    private bool isEnded;
    private Rigidbody2D rigid;

    /// <summary>
    /// 初始化子弹：外观、伤害，清空速度和命中次数
    /// </summary>
    public void Init(int plantId, double atk)
    {
        DataPlant data = NormalSingleton<ConfigDataMgr>.Instance.dic_dataPlants[plantId];
        GetComponent<Image>().sprite = NormalSingleton<LoadMgr>.Instance.LoadImage(Paths.UI_BULLET + data.bulletId);
        // 攻击卡和段位的攻击加成
        damage = atk
                 * NormalSingleton<ConfigDataMgr>.Instance.GetAttackRatioByLv(NormalSingleton<AssetMgr>.Instance.AttackCardLv)
                 * (1 + NormalSingleton<CensusMgr>.Instance.DataRank.atkRate);
        if (rigid == null)
        {
            rigid = GetComponent<Rigidbody2D>();
        }
        // The caller adds its force right after Init, so a pooled bullet must not keep its old speed.
        rigid.velocity = Vector2.zero;
        attackCount = 0;
        isEnded = false;
    }

    private void Update()
    {
        if (isEnded)
            return;
        // Canvas units: the canvas is 750 x 1334 around its centre.
        Vector3 pos = NormalSingleton<UIMgr>.Instance.Canvas.transform.InverseTransformPoint(transform.position);
        if (Mathf.Abs(pos.x) > GameConst.DESIGN_WIDTH / 2 + OUT_SCREEN_OFFSET ||
            Mathf.Abs(pos.y) > GameConst.DESIGN_HEIGHT / 2 + OUT_SCREEN_OFFSET)
        {
            End();
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (isEnded)
            return;
        NodeEnemy enemy = other.GetComponent<NodeEnemy>();
        if (enemy == null)
        {
            enemy = other.GetComponentInParent<NodeEnemy>();
        }
        if (enemy != null && !enemy.IsDead)
        {
            enemy.UnderAttack(damage);
            attackCount++;
            if (attackCount >= MonoSingleton<GameMgr>.Instance.MaxAttackCount)
            {
                End();
            }
        }
    }

    /// <summary>
    /// 子弹结束：齐射中的子弹通知BulletGroup，单发子弹回到对象池
    /// </summary>
    private void End()
    {
        if (isEnded)
            return;
        isEnded = true;
        if (rigid != null)
        {
            rigid.velocity = Vector2.zero;
        }
        // Looked up before deactivating, while the bullet is still active in the hierarchy.
        BulletGroup group = GetComponentInParent<BulletGroup>();
        if (group != null)
        {
            gameObject.SetActive(false);
            group.HideBullet();
        }
        else
        {
            NormalSingleton<PoolMgr>.Instance.JoinPool(gameObject);
        }
    }
}
