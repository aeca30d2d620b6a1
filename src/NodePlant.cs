/*
 * A plant in a grid cell. Front-row plants pick the nearest enemy, turn toward it and fire on a
 * timer, and back-row plants only idle. Update adds to timer every frame. At the full interval,
 * data.AS divided by the game's AS, Attack checks the target and starts the "attack" animation. At
 * 40% of the next interval, SpawnBullet fires one volley through BulletGenerator. The isAttacking
 * and isAttacked flags link these two steps.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using DG.Tweening;

public class NodePlant : UIUtilBase
{
    public Transform node_dragon;
    private float time_cd = 1f;
    private float timer = 1f;
    [HideInInspector]
    public NodeEnemy target;
    public DataPlant data;

    private UnityArmatureComponent dragon;
    /// <summary>
    /// isAttacking means the current cycle has a target in range, and isAttacked means its volley
    /// is already fired. Together they limit SpawnBullet, which is called every frame past 40% of
    /// the interval, to one volley per cycle.
    /// </summary>
    private bool isAttacking;
    private bool isAttacked;

    public int Lv { get; private set; }
    public bool IsFront { get; private set; }

    public void Init(int lv, bool isFront = false)
    {
        Lv = lv;
        IsFront = isFront;
        // The level is 1-based, so lv 1 reads index 0.
        data = NormalSingleton<ConfigDataMgr>.Instance.list_dataPlants[lv - 1];
        RefreshShow();
        LoadDragon();
    }

    void RefreshShow()
    {
        Util.Get("img_lvbg/tmp_lv").Tmp.text = Lv.ToString();
    }

    void LoadDragon()
    {
        int node_Count = node_dragon.childCount;
        for (int i = 0; i < node_Count; i++)
        {
            Destroy(node_dragon.GetChild(0).gameObject);
        }

        dragon = null;
        // The armature prefab path is Paths.DRAGON_PLANT followed by the level.
        GameObject prefab = NormalSingleton<LoadMgr>.Instance.LoadPrefab(Paths.DRAGON_PLANT + Lv, node_dragon);
        dragon = prefab.GetComponent<UnityArmatureComponent>();
        dragon.animation.Play("idle");
    }
    public void Update()
    {
        if (MonoSingleton<GameMgr>.Instance.Pause) return;
        LookTarget();//朝向
        timer += Time.deltaTime;
        // With data.AS 2 and a game AS of 1, the interval is 2 s, so the volley fires 0.8 s after
        // each attack starts. The spawn check runs before the reset below within the same frame.
        if (timer >= (data.AS / MonoSingleton<GameMgr>.Instance.AS) * .4f)
        {
            SpawnBullet();
        }
        if (timer >= data.AS / MonoSingleton<GameMgr>.Instance.AS)
        {
            timer = 0;
            Attack();//攻击
        }
    }

    void SpawnBullet()
    {
        if (isAttacking && !isAttacked)
        {
            if (target != null)
            {
                if (IsInRange())
                {
                    //发射子弹
                    MonoSingleton<BulletGenerator>.Instance.SpawnBullet(dragon.transform.Find("kong"), target.transform, data);
                    MonoSingleton<AudioMgr>.Instance.PlayAudio("attack");
                    isAttacked = true;
                }
            }
        }
    }

    /// <summary>
    /// 攻击
    /// </summary>
    private void Attack()
    {
        // Only front-row plants acquire targets and attack.
        if (IsFront)
        {
            if (target == null)
            {
                target = GetNearestEnemy();
                if (target != null && IsInRange())
                {
                    isAttacking = true;
                    isAttacked = false;
                    dragon.animation.Play("attack");
                }
                else
                {
                    isAttacking = false;
                    if (dragon.animation.lastAnimationName != "idle")
                    {
                        dragon.animation.Play("idle");
                    }
                    return;
                }
            }
            else
            {
                // A dead or out-of-range target is replaced by the nearest enemy before the range
                // check.
                if (target.IsDead || !IsInRange())
                {
                    target = GetNearestEnemy();
                }
                if (target != null && IsInRange())
                {
                    isAttacking = true;
                    isAttacked = false;
                    dragon.animation.Play("attack");
                }
                else
                {
                    isAttacking = false;
                    if (dragon.animation.lastAnimationName != "idle")
                    {
                        dragon.animation.Play("idle");
                    }
                }
            }
        }
    }
    private void LookTarget()
    {
        if (IsFront)
        {
            if (target != null && IsInRange())
            {
                Vector3 dir = (target.transform.position - node_dragon.transform.position).normalized;
                //插值
                node_dragon.transform.up = Vector3.Lerp(node_dragon.transform.up, dir, Time.deltaTime * 5);
            }
            else
            {
                //插值
                node_dragon.transform.up = Vector3.Lerp(node_dragon.transform.up, Vector2.up, Time.deltaTime * 5);
            }
        }
    }

    /// <summary>
    /// 取的最近的敌人
    /// </summary>
    private NodeEnemy GetNearestEnemy()
    {
        if (MonoSingleton<EnemyGenerator>.Instance.list_Enemies.Count > 0)
        {
            List<NodeEnemy> tempEnemyList = MonoSingleton<EnemyGenerator>.Instance.list_Enemies;
            // Count is already known to be above 0 here, so this picks element 0 as the first
            // candidate.
            NodeEnemy tempTar = tempEnemyList.Count > 0 ? tempEnemyList[0] : null;
            float tempNearestLength = Vector3.Distance(transform.position, tempEnemyList[0].transform.position);
            for (int i = 1; i < tempEnemyList.Count; i++)
            {
                float len = Vector3.Distance(transform.position, tempEnemyList[i].transform.position);
                if (len < tempNearestLength)
                {
                    tempTar = tempEnemyList[i];
                    tempNearestLength = len;
                }
            }
            return tempTar;
        }
        else
        {
            return null;
        }
    }

    private bool IsInRange()
    {
        // Requires target to be non-null. The limit is 800 when Tool.IsIphonex() is true and 600
        // otherwise.
        Vector3 targetPos = target.transform.position;
        Vector3 localPos = transform.InverseTransformPoint(targetPos);
        float dis = Vector2.Distance(targetPos, localPos);

        return dis <= (Tool.IsIphonex() ? 800 : 600);
    }
}
