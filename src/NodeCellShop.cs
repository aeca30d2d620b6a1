/*
 * Shows one plant level in the shop with its icon, attack and speed, plus a buy button priced by
 * unlock type. Type 0 shows a tip and no button, type 1 shows a coin price from AssetMgr, and type
 * 2 shows the gem price from the plant config.
 */
using UnityEngine;


/// <summary>
/// 商店
/// </summary>
public class NodeCellShop : UIUtilBase
{
    private DataPlant data;
    /// <summary>
    /// 解锁类型 0：历史最高 1：金币 2：鑽石
    /// </summary>
    private int unlockType;
    private int lv;

    private void Awake()
    {
        Util.Get("btn_buy").AddListener(ClickBuy);
    }

    public void Init(int index, int unlockType = 0)
    {
        // Index is zero-based, so index 0 shows level 1, and dic_dataPlants must hold that level
        // as a key.
        lv = index + 1;
        this.unlockType = unlockType;
        data = NormalSingleton<ConfigDataMgr>.Instance.dic_dataPlants[lv];
        RefreshLv();
    }

    private void RefreshLv()
    {
        Util.Get("tmp_lv").Tmp.text = lv.ToString();
        Util.Get("img_icon").SetSprite(NormalSingleton<LoadMgr>.Instance.LoadImage($"UI/Plant/tank{data.id}"), true);
        Util.Get("tmp_atk").Tmp.text = "攻击: " + Tool.GetNumStr(data.atk);
        Util.Get("tmp_as").Tmp.text = string.Format("攻速: {0}", data.AS);
        Util.Get("btn_buy").SetActive(unlockType != 0);
        Util.Get("tmp_tip").SetActive(unlockType == 0);
        Util.Get("btn_buy/tmp_price/img_gem").SetActive(unlockType == 2);
        Util.Get("btn_buy/tmp_price/img_coin").SetActive(unlockType == 1);
        Util.Get("btn_buy/tmp_price").SetActive(unlockType == 1 || unlockType == 2);
        Util.Get("btn_buy/tmp_price").Tmp.text = unlockType == 1 ? Tool.GetNumStr(NormalSingleton<AssetMgr>.Instance.GetPriceByLv(lv)) : unlockType == 2 ? data.priceStars.ToString() : "";
    }

    private void RefreshPrice()
    {
        Util.Get("btn_buy/tmp_price").Tmp.text = unlockType == 1 ? Tool.GetNumStr(NormalSingleton<AssetMgr>.Instance.GetPriceByLv(lv)) : unlockType == 2 ? data.priceStars.ToString() : "";

    }

    private void ClickBuy()
    {
        MonoSingleton<NodeCellBackArray>.Instance.BuyPlant(lv);
        // The purchase is handed to NodeCellBackArray, and the label then reads the price again to
        // show whatever GetPriceByLv returns afterwards.
        RefreshPrice();
    }
}
