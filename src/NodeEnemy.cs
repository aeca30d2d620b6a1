/*
 * An enemy that moves down the screen each frame at ms times the game's speed ratio, unless the
 * game is paused. Setting CurHP refreshes the health bar and label, and reaching zero calls Kill.
 * Kill counts the kill, removes the enemy from the generator's list, pays the reward for its
 * rewardType, adds experience and pools the object. Touching the red line broadcasts KillAllEnemy,
 * which kills every enemy still listening for half the coin reward. Init must run first, because
 * it loads the config data by level.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NodeEnemy : UIUtilBase
{
    private float ms = 1f;
    //当前敌人等级
    [HideInInspector]
    public int Lv { get; private set; }
    [HideInInspector]
    public bool IsDead { get; private set; }

    private Transform node_dragonPar;
    private Image img_hp;

    private DataEnemy data;
    private double curHp;
    private bool isKillAll;

    /// <summary>
    /// The setter redraws the health display and can trigger Kill, so every HP change goes through
    /// it.
    /// </summary>
    private double CurHP
    {
        get { return curHp; }
        set
        {
            curHp = value;
            RefreshHP();
        }
    }

    private void Awake()
    {
        // The listener is added in Awake and removed in OnDestroy, so it stays across pooling; the
        // IsDead check in KillAll skips instances already dead.
        EventCenter.AddListener(EventType.KillAllEnemy, KillAll);
        node_dragonPar = Util.Get("node_dragon").Trans;
        img_hp = Util.Get("img_hpbg/img_hp").Img;
    }

    public void Init(int lv = 1)
    {
        // Becoming the first sibling draws the enemy behind the others under the same parent.
        transform.SetAsFirstSibling();
        this.Lv = lv;
        IsDead = false;
        isKillAll = false;
        // The level is 1-based, so Lv 1 reads index 0.
        data = NormalSingleton<ConfigDataMgr>.Instance.list_dataEnemies[Lv - 1];
        CurHP = data.HP;
        LoadDragon();
        Util.Get("tmp_desc").Tmp.text = string.Format("Lv.{0}\n{1}\n{2}/{3}", data.id, data.name, CurHP, data.HP);
    }

    //加载骨骼
    void LoadDragon()
    {
        int node_dragonCount = node_dragonPar.childCount;
        for (int i = 0; i < node_dragonCount; i++)
        {
            Destroy(node_dragonPar.GetChild(0).gameObject);
        }

        NormalSingleton<LoadMgr>.Instance.LoadPrefab(string.Format("Prefab/Dragon/Enemy/enemy{0}", data.id), node_dragonPar);
    }
    public void Update()
    {
        if (MonoSingleton<GameMgr>.Instance.Pause) return;
        if (!IsDead)
        {
            // Translate moves in local space. With ms 1 and a ratio of 2, the enemy moves 2 units
            // per second.
            transform.Translate(Vector3.down * ms * MonoSingleton<GameMgr>.Instance.MSRatio * Time.deltaTime);
        }
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener(EventType.KillAllEnemy, KillAll);
    }

    private void KillAll()
    {
        if (IsDead) return;
        isKillAll = true;
        Kill();
    }

    /// <summary>
    /// 刷新血条
    /// </summary>
    void RefreshHP()
    {
        // The bar fill is the HP fraction, so 30 of 120 gives 0.25.
        img_hp.fillAmount = (float)(CurHP / data.HP);
        Util.Get("tmp_desc").Tmp.text = string.Format("Lv.{0}\n{1}\n{2}/{3}", data.id, data.name, Tool.GetNumStr(CurHP), Tool.GetNumStr(data.HP));
        // Using <= also catches damage that takes HP below zero.
        if (CurHP <= 0)
        {
            Kill();
        }
    }

    void Kill()
    {
        NormalSingleton<CensusMgr>.Instance.ChangeKillCount();
        // IsDead is set before the rewards are paid, so Update and KillAll ignore this enemy from
        // here on.
        IsDead = true;
        MonoSingleton<EnemyGenerator>.Instance.list_Enemies.Remove(this);//移除列表
        //根据奖励类型判断发什么奖励
        //1=金币 2=钻石 3=波数奖励 4=下一波金币 5=总领奖
        if (data.rewardType == 1)
        {
            if (isKillAll)
            {
                // A kill-all pays half the coins with no death sound: with a reward of 100, a rate
                // of 1.5 and a ratio of 2, that is 100 * 1.5 * 2 * 0.5 = 150.
                EventCenter.Broadcast(EventType.ShowCoinAnimAtPos, transform.position, (double)(data.Reward * NormalSingleton<CensusMgr>.Instance.DataRank.rewardMoneyRate * MonoSingleton<GameMgr>.Instance.RewardRatio * .5f));
            }
            else
            {
                MonoSingleton<AudioMgr>.Instance.PlayAudio("death");
                EventCenter.Broadcast(EventType.ShowCoinAnimAtPos, transform.position, (double)(data.Reward * NormalSingleton<CensusMgr>.Instance.DataRank.rewardMoneyRate * MonoSingleton<GameMgr>.Instance.RewardRatio));
            }
        }
        else if (data.rewardType == 2)
        {
            // The gem reward is cast to int, which drops any fraction.
            NormalSingleton<AssetMgr>.Instance.ChangeGem((int)data.Reward);
        }
        else if (data.rewardType == 3)
        {
        }
        else if (data.rewardType == 4)
        {
            NormalSingleton<AssetMgr>.Instance.ChangeRewardWaveCoin(data.Reward * NormalSingleton<CensusMgr>.Instance.DataRank.rewardMoneyRate);
        }
        else if (data.rewardType == 5)
        {
            EventCenter.Broadcast(EventType.ShowCoinBoxAnimAtPos, transform.position);
        }
        NormalSingleton<CensusMgr>.Instance.AddEXP(data.exp);
        NormalSingleton<PoolMgr>.Instance.JoinPool(this.gameObject, transform.parent);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "RED_LINE")
        {
            if (!MonoSingleton<AudioMgr>.Instance.AudioIsTrue("death"))
            {
                MonoSingleton<AudioMgr>.Instance.PlayAudio("death");
            }
            // One enemy reaching the red line clears every enemy.
            EventCenter.Broadcast(EventType.KillAllEnemy);
        }
    }

    public void UnderAttack(double damage)
    {
        // Damage to an enemy already at zero is ignored, so Kill cannot run a second time through
        // the setter.
        if (curHp > 0)
        {
            CurHP -= damage;
        }
    }
}
