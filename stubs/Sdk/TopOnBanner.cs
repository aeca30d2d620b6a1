// Stand-in for the TopOn banner SDK wrapper: it keeps AdMgr's banner flags as the real banner's callbacks would.
using UnityEngine;

public class TopOnBanner
{
    public static void loadBannerAd()
    {
        AdMgr.isBannerShowed = true;
        AdMgr.isBannerHide = false;
        Debug.Log("[Ad] banner shown");
    }

    public static void reshowBannerAd()
    {
        AdMgr.isBannerHide = false;
        Debug.Log("[Ad] banner shown again");
    }

    public static void hideBannerAd()
    {
        AdMgr.isBannerHide = true;
    }

    public static void removeBannerAd()
    {
        AdMgr.isBannerShowed = false;
        AdMgr.isBannerHide = false;
        Debug.Log("[Ad] banner removed");
    }
}
