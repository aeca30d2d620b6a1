/*
 * Drives one cell of the merge board: Lv 0 is empty, -1 holds a box and any higher level holds a
 * plant, whose view ChangeCell takes from or returns to the pool. Init sets the level directly,
 * while the move, merge, super merge, buy and box paths go through RefreshCellLv, which syncs the
 * plant and writes Lv into the AssetMgr front or back list at Index. Cells listen for SelectCell
 * between Awake and OnDestroy to highlight cells of the same level.
 */
using DragonBones;
using UnityEngine;

/// <summary>
/// 定义节点数据、方法
/// </summary>
public class NodeCell : UIUtilBase
{
    /// <summary>
    /// 格子编号
    /// </summary>
    public int Index { get; private set; }
    /// <summary>
    /// 格子等级
    /// </summary>
    private int _lv;
    public int Lv
    {
        get
        {
            return _lv;
        }
        private set//改变
        {
            _lv = value;
            // The cell's own image is a UI raycast target only while the level is 0, so a cell
            // holding a plant or a box is not hit by raycasts.
            Util.Self.Img.raycastTarget = _lv == 0;
        }
    }
    /// <summary>
    /// 是否位于最前层
    /// </summary>
    public bool IsFront { get; private set; }
    /// <summary>
    /// 当前植物node
    /// </summary>
    public NodePlant nodePlant;


    private void Awake()
    {
        // Every cell subscribes, so one SelectCell broadcast reaches all cells, and removing the
        // listener in OnDestroy keeps destroyed cells out of it.
        EventCenter.AddListener<NodeCell, bool>(EventType.SelectCell, Select);
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener<NodeCell, bool>(EventType.SelectCell, Select);
    }

    public void Init(int index, int cellLv, bool isFront)
    {
        Index = index;
        Lv = cellLv;
        IsFront = isFront;
        Util.Get("img_front").SetActive(isFront);
        Util.Get("img_back").SetActive(!isFront);
        // A level of -1 is turned into 0 and saved by ChangeCell, so Init(5, -1, true) ends with
        // ChangeListFrontCell(5, 0).
        ChangeCell();
    }

    /// <summary>
    /// 刷新 格子lv
    /// </summary>
    /// <param name="cellLv"></param>
    private void RefreshCellLv(int cellLv)
    {
        Lv = cellLv;//格子等级
        ChangeCell();
        //储存格子
        if (IsFront)
        {
            // Index and IsFront choose the saved slot, so Init must have set both before any level
            // change.
            NormalSingleton<AssetMgr>.Instance.ChangeListFrontCell(Index, Lv);
        }
        else
        {
            NormalSingleton<AssetMgr>.Instance.ChangeListBackCell(Index, Lv);
        }
    }

    /// <summary>
    /// 获得宝箱
    /// </summary>
    public void DropBox(int boxLv, bool isSuperBox = false)
    {
        // Level -1 marks the cell as holding a box, and the box object is taken from the pool as a
        // child of this cell.
        Lv = -1;
        //生成宝箱
        GameObject go = NormalSingleton<PoolMgr>.Instance.OutPool(Paths.POOL_NODE_BOX, transform);
        go.GetComponent<NodeBox>().Init(boxLv, isSuperBox);
    }

    /// <summary>
    /// 移动改变格子 lv 改变
    /// </summary>
    /// <param name="cellLv"></param>
    public void MoveChange(int cellLv)
    {
        // The first move of a front cell is logged once, because the DataMgr flag set to 1 stops
        // later logging.
        if (IsFront && NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.GUIDE3_MOVE_PLANT) == 0)
        {
            UMMgr.UMEvent("guide", "3_move");
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.GUIDE3_MOVE_PLANT, 1);
        }
        RefreshCellLv(cellLv);
    }

    /// <summary>
    /// 合成改变lv
    /// </summary>
    public void ComposeChange()
    {
        MonoSingleton<AudioMgr>.Instance.PlayAudio("merge");
        // The merged level is saved first, so the stats calls below read the new Lv.
        RefreshCellLv(Lv + 1);
        if (NormalSingleton<DataMgr>.Instance.Get<int>(KeyConst.GUIDE2_DRAG_PLANT) == 0)
        {
            UMMgr.UMEvent("guide", "2_merge");
            NormalSingleton<DataMgr>.Instance.Set<int>(KeyConst.GUIDE2_DRAG_PLANT, 1);
        }
        ShowMerge();
        //改变数据
        NormalSingleton<CensusMgr>.Instance.ChangeSumGetCountDic(Lv);
        NormalSingleton<DailyMgr>.Instance.ChangeDailyComposeCount();
        //开启
        if ((Lv + 3 <= NormalSingleton<CensusMgr>.Instance.CurMaxPlantLv - 1) && MonoSingleton<GameMgr>.Instance.IsCanSuperCompose)
        {
            // Super compose is offered when the merged level is at least four below CurMaxPlantLv
            // and GameMgr allows it; with CurMaxPlantLv 10, Lv + 3 <= 9 holds up to Lv 6.
            NormalSingleton<UIMgr>.Instance.Show(Paths.VIEW_SUPER_COMPOSE);
            NormalSingleton<UIMgr>.Instance.ViewParent.GetComponentInChildren<ViewSuperCompose>().Init(this);
        }
    }

    /// <summary>
    /// 超级合成
    /// </summary>
    /// <param name="lv"></param>
    public void SuperCompose(int lv)
    {
        RefreshCellLv(lv);
        NormalSingleton<CensusMgr>.Instance.ChangeSumGetCountDic(lv);
        NormalSingleton<DailyMgr>.Instance.ChangeDailyComposeCount();
    }

    /// <summary>
    /// 选中/或取消cell
    /// </summary>
    /// <param name="nodeCell"></param>
    /// <param name="isSelected"></param>
    private void Select(NodeCell nodeCell, bool isSelected = true)
    {
        // While selecting, only other cells at the same level light up, and a deselect broadcast
        // turns the highlight off on every cell whatever its level.
        if (Lv == nodeCell.Lv && nodeCell != this)
        {
            Util.Get("img_select").SetActive(isSelected);
        }
        if (!isSelected)
        {
            Util.Get("img_select").SetActive(false);
        }
    }

    /// <summary>
    /// Buying and box opening count the new plant in the collection stats, but unlike merging they
    /// do not add to the daily merge count.
    /// </summary>
    public void BuyChange(int cellLv)
    {
        RefreshCellLv(cellLv);
        NormalSingleton<CensusMgr>.Instance.ChangeSumGetCountDic(cellLv);
    }

    public void BoxChange(int boxLv)
    {
        RefreshCellLv(boxLv);
        NormalSingleton<CensusMgr>.Instance.ChangeSumGetCountDic(boxLv);
    }

    #region NodePlant
    /// <summary>
    /// 修改Cell 
    /// </summary>
    private void ChangeCell()
    {
        if (Lv == 0)//lv = 0 没植物
        {
            if (nodePlant != null)
            {
                NormalSingleton<PoolMgr>.Instance.JoinPool(nodePlant.gameObject);
                nodePlant = null;
            }
        }
        else if (Lv > 0)//lv >0  有植物
        {
            if (nodePlant == null)
            {
                // A plant view is pooled under the "plant" child only when none exists, and an
                // existing one is re-initialised only if its level differs.
                GameObject go = NormalSingleton<PoolMgr>.Instance.OutPool(Paths.POOL_NODE_PLANT, Util.Get("plant").Trans);
                nodePlant = go.GetComponent<NodePlant>();
                nodePlant.Init(Lv, IsFront);
            }
            else
            {
                if (Lv != nodePlant.Lv)
                {
                    nodePlant.Init(Lv, IsFront);
                }
            }
        }
        else//lv = -1 有箱子
        {
            // A box level that reaches here is reset to 0 through RefreshCellLv, which runs
            // ChangeCell again to pool any plant and saves 0.
            RefreshCellLv(0);
        }
    }
    #endregion

    #region 特效
    /// <summary>
    /// 合成特效
    /// </summary>
    void ShowMerge()
    {
        Util.Get("Effect").SetActive(true);
        // Plays the DragonBones "Sprite" animation once on the effect node.
        Util.Get("Effect").Trans.GetComponentInChildren<UnityArmatureComponent>().animation.Play("Sprite", 1);
    }
    #endregion
}
