// Stand-in for the TopOn native-ad SDK wrapper: it logs the calls; a loaded native ad is ready.
using UnityEngine;

public class TopOnNative
{
    static bool s_Ready;

    public static void loadNative()
    {
        s_Ready = true;
        Debug.Log("[Ad] native loaded");
    }

    public static void showNative(int type)
    {
        Debug.Log("[Ad] native shown, type " + type);
    }

    public static bool isAdReady()
    {
        return s_Ready;
    }

    public static void cleanView()
    {
        Debug.Log("[Ad] native cleared");
    }
}
