/*
 * Holds the prefab paths of the red packet views, the saved key of the ad red counter and a pool
 * name.
 */
using UnityEngine;

public class RedConst
{
    //路径
    public const string VIEW_RED_PATH = "Prefab/View/Red/ViewRed";
    public const string VIEW_WALLET_PATH = "Prefab/View/Red/ViewWallet";
    public const string VIEW_TXJL_PATH = "Prefab/View/Red/ViewTXJL";

    public const string KEY_AD_RED_COUNT = "adRedCount";

    public const string POOL_RED_ANIM = "NodeRedAnim";
}
