/*
 * Builds the back grid of plant cells from AssetMgr's saved cell list and handles buying plants
 * into the first empty cell. Update runs three timers: one adds random boxes to a queue every
 * GameConst.TIME_CD_DROPBOX seconds. One drops queued boxes into empty cells every 0.2 seconds.
 * The third, while auto-compose time remains, merges one pair of same-level plants every half
 * second. All three timers stop while GameMgr is paused. Boxes can also be queued from outside
 * through AddNoramlBox.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class NodeCellBackArray : MonoSingleton<NodeCellBackArray>
{
    public List<NodeCell> list_Cells = new List<NodeCell>();

    private Queue<int> queue_DropBoxs = new Queue<int>();
    /// <summary>
    /// Starts at 20 rather than zero, so the first cyclical drop comes 20 seconds sooner than later
    /// ones. It comes on the first frame if the period is 20 or less.
    /// </summary>
    private float timer_CyclicalDrop = 20;
    private float timer_CheckQueue;
    /// <summary>
    /// Seconds of auto-compose left. Any value of zero or below means auto-compose is off.
    /// </summary>
    private float timer_AutomaticCompose;
    /// <summary>
    /// Starts at 0.5, so when auto-compose is active the first merge check runs on the first tick
    /// after 0.5 is passed.
    /// </summary>
    private float timer_ComposeCD = 0.5f;
    /// <summary>
    /// Parent object found by the "NodeMovePar" tag. A merging plant is moved under it so it can
    /// tween across cells.
    /// </summary>
    private Transform moveParent;

    private void Awake()
    {
        InitCellArray();
        moveParent = GameObject.FindGameObjectWithTag("NodeMovePar").transform;
    }

    private void Start()
    {
        StartAutomaicCompose();
    }
    private void InitCellArray()
    {
        // Cells are laid out five per row, 145 apart in x and 125 apart in y. For example, index 7
        // is column 2, row 1, so its position is (0, -69).
        for (int i = 0; i < NormalSingleton<AssetMgr>.Instance.ListBackCell.Count; i++)
        {
            var go = NormalSingleton<LoadMgr>.Instance.LoadPrefab(Paths.NODE_CELL, parent: this.transform);
            go.transform.localPosition = new Vector3(-290 + (i % 5) * 145, 56 - (i / 5) * 125);
            go.GetComponent<NodeCell>().Init(i, NormalSingleton<AssetMgr>.Instance.ListBackCell[i], false);
            list_Cells.Add(go.GetComponent<NodeCell>());
        }
    }

    /// <summary>
    /// Scans in list order and returns the first cell with level 0. It returns null when every cell
    /// is filled.
    /// </summary>
    private NodeCell GetEmptyCell()
    {
        NodeCell emptyCell = null;
        for (int i = 0; i < list_Cells.Count; i++)
        {
            if (list_Cells[i].Lv == 0)
            {
                emptyCell = list_Cells[i];
                break;   //匹配到链表第一个空格子就退出
            }
        }
        return emptyCell;
    }

    public void BuyPlant(int lv)
    {
        // Levels above the number of configured plants are only logged as errors. A full grid or
        // missing funds only shows a tip, and nothing is spent.
        if (lv <= NormalSingleton<ConfigDataMgr>.Instance.list_dataPlants.Count)
        {
            var emptyCell = GetEmptyCell();
            if (emptyCell != null)
            {
                var unLockState = NormalSingleton<AssetMgr>.Instance.GetPlantUnlockState(lv);//0,未解锁;1,金币;2,钻石
                if (unLockState == 1)//金币购买
                {
                    double price = NormalSingleton<AssetMgr>.Instance.GetPriceByLv(lv);

                    if (NormalSingleton<AssetMgr>.Instance.Coin >= price)
                    {
                        // The guide event is sent only on the first coin purchase. After that the
                        // saved flag is 1 and the check is skipped.
                        if (NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.GUIDE1_BUY_PLANT) == 0)
                        {
                            UMMgr.UMEvent("guide", "1_buy");
                            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.GUIDE1_BUY_PLANT, 1);
                        }
                        // Coins are taken before the cell changes, and the level's buy count is
                        // raised afterward, which AssetMgr's later price lookups can use.
                        NormalSingleton<AssetMgr>.Instance.ChangeCoin(-price);
                        emptyCell.BuyChange(lv);
                        NormalSingleton<AssetMgr>.Instance.ChangeDicBuyTimes(lv);
                    }
                    else
                    {
                        NormalSingleton<UIMgr>.Instance.ShowTip("金币不足");
                    }
                }
                else if (unLockState == 2)//钻石购买
                {
                    var gemsPrice = NormalSingleton<ConfigDataMgr>.Instance.dic_dataPlants[lv].priceStars;

                    if (NormalSingleton<AssetMgr>.Instance.Gem >= gemsPrice)
                    {
                        NormalSingleton<AssetMgr>.Instance.ChangeGem(-gemsPrice);
                        emptyCell.BuyChange(lv);
                        NormalSingleton<AssetMgr>.Instance.ChangeDicBuyTimes(lv);
                    }
                    else
                    {
                        NormalSingleton<UIMgr>.Instance.ShowTip("钻石不足");
                    }
                }
                else
                {
                    NormalSingleton<UIMgr>.Instance.ShowTip("未解锁");
                }
            }
            else
            {
                NormalSingleton<UIMgr>.Instance.ShowTip("没有空格子");
            }
        }
        else
        {
            Debug.LogError(string.Format("输入的购买等级{0}超出最高等级限制", lv));
        }
    }

    /// <summary>
    /// Returns the indices of the first two cells that share a level from 1 to 49, with the earlier
    /// index first. It returns (-1, -1) when there is no such pair. Empty cells (level 0) and level
    /// 50 and above are never paired. For example, levels [3, 0, 5, 3] give (0, 3).
    /// </summary>
    private (int, int) CheckSameCell()
    {

        (int, int) sameCell = (-1, -1);
        var dicSameCell = new Dictionary<int, int>();
        for (int i = 0; i < list_Cells.Count; i++)
        {
            if (list_Cells[i].Lv > 0 && list_Cells[i].Lv < 50)
            {
                if (dicSameCell.ContainsKey(list_Cells[i].Lv))
                {
                    sameCell = (dicSameCell[list_Cells[i].Lv], i);
                    break;   //匹配到链表第一个相同植物之后退出
                }
                else
                {
                    dicSameCell.Add(list_Cells[i].Lv, i);
                }
            }
        }
        return sameCell;
    }

    public void StartAutomaicCompose()
    {
        // Reloads the remaining time from AssetMgr's target timestamp. ViewAdsAutomatic calls this
        // after adding time so merging resumes at once.
        this.timer_AutomaticCompose = NormalSingleton<AssetMgr>.Instance.TS_TargetAutomatic - Tool.GetCurTime();
    }

    private void AutomaticCompose()
    {
        if (timer_AutomaticCompose > 0)
        {
            // The earlier cell's plant flies onto the later cell. When the tween ends, the earlier
            // cell becomes empty and the later one levels up.
            var sameCell = CheckSameCell();

            if (sameCell.Item1 != -1 && sameCell.Item2 != -1)
            {
#pragma warning disable CS0618 // 类型或成员已过时
                // Both cells share this object as parent, so the difference of their local
                // positions is the distance the plant must travel.
                Vector3 dir = list_Cells[sameCell.Item2].transform.localPosition - list_Cells[sameCell.Item1].transform.localPosition;
                list_Cells[sameCell.Item1].nodePlant.transform.SetParent(moveParent);
                // The 0.3-second move ends before the next 0.5-second check. That way both cells'
                // levels have changed before the pair could be found again.
                list_Cells[sameCell.Item1].nodePlant.transform.DOBlendableLocalMoveBy(dir, 0.3f).OnComplete(() =>
                {
                    list_Cells[sameCell.Item1].MoveChange(0);
                    list_Cells[sameCell.Item2].ComposeChange();
                });
#pragma warning restore CS0618 // 类型或成员已过时
            }
        }
    }

    private void DropBoxCyclical()
    {
        // Random.Range with integer bounds gives 0 or 1 only. Nothing is added while two or more
        // boxes are already waiting.
        if (queue_DropBoxs.Count < 2)
        {
            queue_DropBoxs.Enqueue(UnityEngine.Random.Range(0, 2));
        }
    }

    public void AddNoramlBox(int count, int type = 0)
    {
        // A count of zero or below adds nothing.
        for (int i = 0; i < count; i++)
        {
            Debug.Log("添加箱子");
            queue_DropBoxs.Enqueue(type);
        }
    }

    private void CheckQueueDrop()
    {
        if (queue_DropBoxs.Count > 0)
        {
            // Boxes stay queued until the highest plant level reaches 2 and a cell is empty. Only
            // then is one box dequeued per check.
            if (NormalSingleton<CensusMgr>.Instance.CurMaxPlantLv >= 2)
            {
                var emptyCell = GetEmptyCell();
                if (emptyCell != null)
                {
                    Debug.Log("空投");
                    var type = queue_DropBoxs.Dequeue();

                    // The box level is (max level + 1) / 3 with integer division, plus 1 unless
                    // the type is 1. For example, max level 8 gives 3, so types 0 and 2 drop level
                    // 4 and type 1 drops level 3. Type 2 sets the second flag.
                    emptyCell.DropBox((NormalSingleton<CensusMgr>.Instance.CurMaxPlantLv + 1) / 3 + (type == 1 ? 0 : 1), type == 2);
                }
            }
        }
    }

    private void Update()
    {
        if (MonoSingleton<GameMgr>.Instance.Pause)
            return;
        DropBoxCyclicalUpdate();
        CheckQueueDropUpdate();
        AutomaticComposeUpdate();
    }

    private void DropBoxCyclicalUpdate()
    {
        //空投
        timer_CyclicalDrop += Time.deltaTime;
        if (timer_CyclicalDrop >= GameConst.TIME_CD_DROPBOX)
        {
            timer_CyclicalDrop = 0;
            DropBoxCyclical();
        }
    }

    private void CheckQueueDropUpdate()
    {
        timer_CheckQueue += Time.deltaTime;
        if (timer_CheckQueue > 0.2f)
        {
            timer_CheckQueue = 0;
            CheckQueueDrop();
        }
    }

    private void AutomaticComposeUpdate()
    {
        if (timer_AutomaticCompose > 0)
        {
            timer_ComposeCD += Time.deltaTime;
            if (timer_ComposeCD > 0.5f)
            {
                timer_ComposeCD = 0;
                // Remaining time goes down by the same half second that passed, so the counter
                // stays in seconds.
                timer_AutomaticCompose -= 0.5f;
                AutomaticCompose();
            }
        }
    }
}
