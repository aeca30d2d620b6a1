// Stand-in for the TopOn interstitial SDK wrapper: it logs the calls.
using UnityEngine;

public class TopOnInter
{
    public static void loadInterstitialAd()
    {
        Debug.Log("[Ad] interstitial loaded");
    }

    public static void showInterstitialAd()
    {
        Debug.Log("[Ad] interstitial shown");
    }
}
