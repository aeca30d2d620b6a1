/*
 * Shop view with two toggle tabs, one holding plant shop cells and one holding card cells. Each
 * Enable rebuilds both lists from current progress: existing cell objects are re-initialised by
 * position, and new prefabs are loaded only when a list has to grow. The tab listeners show or
 * hide each panel and tint its toggle white when on and gray when off, and ShowType lets callers
 * choose the starting tab.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店页面
/// </summary>
[BindPrefab(Paths.VIEW_SHOP)]
public class ViewShop : ViewBase
{
    private Toggle toggle;
    /// <summary>
    /// Created on the first Enable and kept for the view's lifetime, so later Enables reuse the
    /// same cell objects.
    /// </summary>
    private List<NodeCellShop> list_CellShops;
    private List<NodeCellCard> list_CellCards;

    private Transform nodeShop;
    private Transform nodeCard;
    private Transform content_Shop;
    private Transform content_Card;

    public override void InitUI()
    {
        nodeShop = Util.Get("node/nodeShop").Trans;
        nodeCard = Util.Get("node/nodeCard").Trans;
        content_Shop = Util.Get("node/nodeShop/Viewport/Content").Trans;
        content_Card = Util.Get("node/nodeCard/Viewport/Content").Trans;
    }

    public override void InitBtn()
    {
        Util.Get("node/tog_shop").AddTogListener(OnShopClick);
        Util.Get("node/tog_card").AddTogListener(OnCardClick);
        Util.Get("node/btn_close").AddListener(ClickClose);
    }

    public override void Enable()
    {
        InitCellShopList();
        InitCellCardList();
    }

    /// <summary>
    /// Type 0 selects the shop tab and any other value selects the card tab. The colours are also
    /// set here because setting isOn raises no change event when the toggle is already on.
    /// </summary>
    public void ShowType(int type = 0)
    {
        if (type == 0)
        {
            Util.Get("node/tog_shop").Tog.isOn = true;
            Util.Get("node/tog_shop").Img.color = Color.white;
            Util.Get("node/tog_card").Img.color = Color.gray;
        }
        else
        {
            Util.Get("node/tog_card").Tog.isOn = true;
            Util.Get("node/tog_shop").Img.color = Color.gray;
            Util.Get("node/tog_card").Img.color = Color.white;
        }
    }

    private void InitCellShopList()
    {
        // Shows four plants beyond the highest level reached, capped at the configured plant
        // count: max level 3 with 20 plants gives 7 cells, and max level 18 gives 20.
        int count =
            NormalSingleton<CensusMgr>.Instance.CurMaxPlantLv + 4 >
            NormalSingleton<ConfigDataMgr>.Instance.list_dataPlants.Count
                ? NormalSingleton<ConfigDataMgr>.Instance.list_dataPlants.Count
                : NormalSingleton<CensusMgr>.Instance.CurMaxPlantLv + 4;
        if (this.list_CellShops == null)
        {
            this.list_CellShops = new List<NodeCellShop>();

            for (int i = 0; i < count; i++)
            {
                GameObject obj =
                    NormalSingleton<LoadMgr>.Instance.LoadPrefab(Paths.NODE_CELL_SHOP, this.content_Shop);
                // The cell index i starts at zero, while the unlock state is looked up by plant
                // number i + 1.
                obj.GetComponent<NodeCellShop>()
                    .Init(i, NormalSingleton<AssetMgr>.Instance.GetPlantUnlockState(i + 1));
                this.list_CellShops.Add(obj.GetComponent<NodeCellShop>());
            }
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                if (i < this.list_CellShops.Count)
                {
                    this.list_CellShops[i].Init(i, NormalSingleton<AssetMgr>.Instance.GetPlantUnlockState(i + 1));
                }
                else
                {
                    GameObject obj =
                        NormalSingleton<LoadMgr>.Instance.LoadPrefab(Paths.NODE_CELL_SHOP,
                            this.content_Shop);
                    obj.GetComponent<NodeCellShop>()
                        .Init(i, NormalSingleton<AssetMgr>.Instance.GetPlantUnlockState(i + 1));
                    this.list_CellShops.Add(obj.GetComponent<NodeCellShop>());
                }
            }
        }
    }

    public void InitCellCardList()
    {
        // Each card kind shows three entries beyond its level, capped at the number of entries
        // stored under its key: level 2 with 10 entries gives 5.
        int countDiscount = NormalSingleton<AssetMgr>.Instance.DiscountCardLv + 3 >
                            NormalSingleton<ConfigDataMgr>.Instance.dic_dataCards["1"].Length
            ? NormalSingleton<ConfigDataMgr>.Instance.dic_dataCards["1"].Length
            : NormalSingleton<AssetMgr>.Instance.DiscountCardLv + 3;
        int countAttack = NormalSingleton<AssetMgr>.Instance.AttackCardLv + 3 >
                          NormalSingleton<ConfigDataMgr>.Instance.dic_dataCards["2"].Length
            ? NormalSingleton<ConfigDataMgr>.Instance.dic_dataCards["2"].Length
            : NormalSingleton<AssetMgr>.Instance.AttackCardLv + 3;
        int count = countDiscount >= countAttack ? countDiscount : countAttack;

        List<DataCard> TempList = new List<DataCard>();

        // Interleaves the two kinds. With 4 entries under key 1 and 2 under key 2, the order is
        // 1[0], 2[0], 1[1], 2[1], 1[2], 1[3].
        for (int i = 0; i < count; i++)
        {
            if (i < countDiscount)
            {
                TempList.Add(NormalSingleton<ConfigDataMgr>.Instance.dic_dataCards["1"][i]);
            }

            if (i < countAttack)
            {
                TempList.Add(NormalSingleton<ConfigDataMgr>.Instance.dic_dataCards["2"][i]);
            }
        }

        if (this.list_CellCards == null)
        {
            list_CellCards = new List<NodeCellCard>();
        }

        // Positions that already hold a cell are re-initialised with the card at that index; only
        // positions past the end of the list load a new prefab.
        for (int i = 0; i < TempList.Count; i++)
        {
            if (i < list_CellCards.Count)
            {
                this.list_CellCards[i].Init(TempList[i]);
            }
            else
            {
                GameObject obj =
                    NormalSingleton<LoadMgr>.Instance.LoadPrefab(Paths.NODE_CELL_CARD, this.content_Card);
                obj.GetComponent<NodeCellCard>().Init(TempList[i]);
                this.list_CellCards.Add(obj.GetComponent<NodeCellCard>());
            }
        }
    }

    /// <summary>
    /// Runs on both on and off changes, so the panel and the toggle tint always follow the toggle
    /// state.
    /// </summary>
    private void OnShopClick(bool isOn)
    {
        this.nodeShop.gameObject.SetActive(isOn);
        Util.Get("node/tog_shop").Img.color = isOn ? Color.white : Color.gray;
    }

    private void OnCardClick(bool isOn)
    {
        this.nodeCard.gameObject.SetActive(isOn);
        Util.Get("node/tog_card").Img.color = isOn ? Color.white : Color.gray;
    }

    private void ClickClose()
    {
        Close();
    }
}
