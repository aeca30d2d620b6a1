/*
 * Shows one shop card and buys it with gems. Type 0 cards follow AssetMgr.DiscountCardLv and other
 * types follow AttackCardLv. A purchase raises that level and has the parent ViewShop rebuild its
 * card list, so every card checks its state again.
 */
using UnityEngine;
/// <summary>
/// 卡片列表 节点
/// </summary>
public class NodeCellCard : UIUtilBase
{
    public Sprite sp_card_price;
    public Sprite sp_card_atk;

    private DataCard data;

    private void Awake()
    {
        Util.Get("btn_buy").AddListener(ClickBuy);
    }

    public void Init(DataCard data)
    {
        this.data = data;
        Refresh();
    }

    private void Refresh()
    {
        Util.Get("img_icon").SetSprite(data.type == 0 ? sp_card_price : sp_card_atk, true);
        Util.Get("tmp_desc").Tmp.text = data.name + "\n" + data.desc;
        Util.Get("btn_buy/tmp_price").Tmp.text = data.cost.ToString();
        if (data.type == 0)//卡片 0 绿色 钻石购买
        {
            // Only the next level can be bought: with DiscountCardLv 2, the level 3 card shows the
            // button, levels 1 and 2 show the owned tip, and level 4 and above show the locked
            // tip.
            Util.Get("btn_buy").SetActive(data.lv == NormalSingleton<AssetMgr>.Instance.DiscountCardLv + 1);
            Util.Get("tmp_tip").SetActive(!(data.lv == NormalSingleton<AssetMgr>.Instance.DiscountCardLv + 1));
            Util.Get("tmp_tip").Tmp.text = data.lv <= NormalSingleton<AssetMgr>.Instance.DiscountCardLv ? "已拥有" : "未解锁";
        }
        else//卡片 1 蓝色
        {
            Util.Get("btn_buy").SetActive(data.lv == NormalSingleton<AssetMgr>.Instance.AttackCardLv + 1);
            Util.Get("tmp_tip").SetActive(!(data.lv == NormalSingleton<AssetMgr>.Instance.AttackCardLv + 1));
            Util.Get("tmp_tip").Tmp.text = data.lv <= NormalSingleton<AssetMgr>.Instance.AttackCardLv ? "已拥有" : "未解锁";
        }
    }

    private void ClickBuy()
    {
        // Gems equal to the cost are enough, and the refresh below needs a ViewShop among this
        // object's parents.
        if (NormalSingleton<AssetMgr>.Instance.Gem >= data.cost)
        {
            //刷新数据
            NormalSingleton<AssetMgr>.Instance.ChangeGem(-data.cost);
            if (data.type == 0)
            {
                NormalSingleton<AssetMgr>.Instance.ChangeDiscountCardLv();
            }
            else
            {
                NormalSingleton<AssetMgr>.Instance.ChangeAttackCardLv();
            }
            //刷新界面
            GetComponentInParent<ViewShop>().InitCellCardList();
        }
        else
        {
            NormalSingleton<UIMgr>.Instance.ShowTip("钻石不足", true);
        }
    }
}
