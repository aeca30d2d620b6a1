/*
 * Drags a plant item between grid cells. OnBeginDrag records the source cell and slot and moves
 * the item under the "NodeMovePar" object so it draws on top. OnDrag makes it follow the pointer.
 * OnEndDrag passes the release event to OnPointerEnter, which snaps the item back and then acts on
 * the tag under the pointer: move to a cell, sell in the recycle bin, or merge or swap with a
 * defender. The result comes from cell level changes, not from where the item was left. Guide step
 * 2 allows dragging only from the back cell at index 0, and steps 2 and 3 advance on a merge or a
 * move.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MoveItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerEnterHandler
{
    /// <summary>
    /// Parent before the drag started; SetOriginalPos returns the item here.
    /// </summary>
    private Transform originalSlot;
    private GameObject parent;
    private GameObject item;
    /// <summary>
    /// The image's pixel-adjusted size, taken at Start and reapplied when the item is moved under
    /// the drag parent so its on-screen size holds under the new anchors.
    /// </summary>
    private float x_item;
    private float y_item;
    private Vector2 itemSize;

    private bool isDragging;
    private bool isGuideIndex3Move;
    private CanvasGroup itemCanvasGroup;
    public string otherTag;

    private NodeCell curCell;
    private NodeCell targetCell;

    void Start()
    {
        itemCanvasGroup = GetComponent<CanvasGroup>();
        item = this.transform.gameObject;
        x_item = item.GetComponent<Image>().GetPixelAdjustedRect().width;
        y_item = item.GetComponent<Image>().GetPixelAdjustedRect().height;
        parent = GameObject.FindGameObjectWithTag("NodeMovePar");//拖拽出来的格子在该物体下生成
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        // A raycast result with depth 0 during a drag is treated as no drop target, so the item
        // just returns to its slot.
        if (eventData.pointerCurrentRaycast.depth == 0 && isDragging)//回归原位
        {
            SetOriginalPos(gameObject);
            Debug.Log("返回");
            return;
        }
        otherTag = eventData.pointerCurrentRaycast.gameObject.tag;
        GameObject hitObject = eventData.pointerCurrentRaycast.gameObject;
        if (otherTag != null && isDragging)
        {
            // The item snaps back before every drop effect, because the effect is shown through
            // the cells' new levels.
            SetOriginalPos(gameObject);
            switch (otherTag)
            {
                case "CELL_BACK":
                case "CELL_FRONT":
                targetCell = hitObject.GetComponent<NodeCell>();
                // Dropped back on its own cell: the plant stays where it was.
                if (targetCell == curCell) break;
                // The target takes the source level and the source is cleared to level 0.
                targetCell.MoveChange(curCell.Lv);
                curCell.MoveChange(0);
                // In guide step 3, the first completed move advances the guide to step 4 and
                // announces the change.
                if (DataMgr.Instance.Get<int>(KeyConst.GUIDE_INDEX) == 3)
                {
                    int index = DataMgr.Instance.Get<int>(KeyConst.GUIDE_INDEX);
                    DataMgr.Instance.Set(KeyConst.GUIDE_INDEX, index + 1);
                    EventCenter.Broadcast(EventType.GUIDE_INDEX_CHANGE);
                }
                break;
                case "RECYCLE_BIN"://回收格子
                // Selling the highest-level plant is refused, and the return leaves the source
                // cell unchanged.
                if (curCell.Lv == CensusMgr.Instance.CurMaxPlantLv)
                {
                    UIMgr.Instance.ShowTip("最高等级的植物无法出售",true);
                    return;
                }
                // The reward tip flies toward the fast-buy button, and the same configured price
                // for this level is added as coins.
                Vector3 endPos = UIMgr.Instance.ViewParent.GetComponentInChildren<ViewHome>().transform.Find("NodeBtnArray/btn_fastBuy").localPosition;
                UIMgr.Instance.ShowRewardTip(ConfigDataMgr.Instance.dic_dataPlants[curCell.Lv].price, endPos);
                AssetMgr.Instance.ChangeCoin(ConfigDataMgr.Instance.dic_dataPlants[curCell.Lv].price);
                curCell.MoveChange(0);
                break;
                case "DEFENDER"://合成
                // The DEFENDER tag sits on the plant inside a cell, so the cell is found by
                // searching up the parents.
                targetCell = hitObject.GetComponentInParent<NodeCell>();
                // The target level is saved before any change, because the swap below overwrites
                // the target cell's level first.
                int targetLv = targetCell.Lv;
                // Equal levels merge into the target, up to a cap of level 50. Different levels
                // swap, so dragging 3 onto 5 leaves the target at 3 and the source at 5.
                if (curCell.Lv == targetLv)
                {
                    if (curCell.Lv >= 50) return;
                    Debug.Log("合成等级" + targetLv);
                    targetCell.ComposeChange();
                    curCell.MoveChange(0);
                    if (DataMgr.Instance.Get<int>(KeyConst.GUIDE_INDEX) == 2)
                    {
                        int index = DataMgr.Instance.Get<int>(KeyConst.GUIDE_INDEX);
                        DataMgr.Instance.Set(KeyConst.GUIDE_INDEX, index + 1);
                        EventCenter.Broadcast(EventType.GUIDE_INDEX_CHANGE);
                    }
                }
                else
                {
                    targetCell.MoveChange(curCell.Lv);
                    curCell.MoveChange(targetLv);
                }
                break;
            }
        }
    }
    //滑动过程中的返回原位，UI层级回归会影响背包被射线接收而无法接收其他依靠相同射线接受的筛选
    public void SetOriginalPos(GameObject gameobject)
    {
        // Restores the original parent, centres the item in it and lets it receive raycasts again.
        gameobject.transform.SetParent(originalSlot);
        gameobject.GetComponent<RectTransform>().localPosition = Vector3.zero;
        itemCanvasGroup.blocksRaycasts = true;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        Debug.Log("开始拖拽" + DataMgr.Instance.Get<int>(KeyConst.GUIDE_INDEX));
        curCell = GetComponentInParent<NodeCell>();
        originalSlot = GetComponent<Transform>().parent;
        // During guide step 2, a drag from any other cell returns before isDragging is set, so
        // OnDrag and the drop handling ignore it as well.
        if (DataMgr.Instance.Get<int>(KeyConst.GUIDE_INDEX) == 2)
        {
            if (curCell.Index != 0 || curCell.IsFront) return;
        }
        EventCenter.Broadcast(EventType.Dragging, 0);
        isDragging = true;
        itemCanvasGroup.blocksRaycasts = true;
        // Passing false keeps the local layout values instead of the world position; the saved
        // size is then reapplied.
        this.transform.SetParent(parent.transform, false);
        EventCenter.Broadcast(EventType.SelectCell, curCell, true);
        this.transform.SetAsLastSibling();
        item.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, x_item);
        item.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, y_item);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (DataMgr.Instance.Get<int>(KeyConst.GUIDE_INDEX) == 2)
        {
            if (curCell.Index != 0 || curCell.IsFront) return;
        }
        Debug.Log("拖拽中");
        // Turning off raycast blocking lets pointer raycasts pass through the dragged item, so the
        // release raycast hits the object under it.
        itemCanvasGroup.blocksRaycasts = false;
        DragPos(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        EventCenter.Broadcast(EventType.SelectCell, curCell, false);
        // This must run while isDragging is still true, or the drop would be ignored.
        OnPointerEnter(eventData);
        itemCanvasGroup.blocksRaycasts = true;
        isDragging = false;
        EventCenter.Broadcast(EventType.Dragging, 1);

    }

    /// <summary>
    /// 拖动过程中穿格子位置转换
    /// </summary>
    private void DragPos(PointerEventData eventData)
    {
        RectTransform objRect = item.GetComponent<RectTransform>();
        Vector3 newpos;
        // Converts the screen pointer to a world point on the item's plane, and moves the item
        // only when the conversion succeeds.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(item.transform as RectTransform, eventData.position, eventData.pressEventCamera, out newpos))
        {
            objRect.position = newpos;
        }
    }
}
