// Stand-in for the TopOn reward-video SDK wrapper: loading makes a video ready; a video that is shown plays to the
// end and reports it watched through the game's own callback, GameMgr.ShowReward.
using UnityEngine;

public class TopOnReward
{
    static bool s_Ready;

    public static void loadVideo()
    {
        s_Ready = true;
        Debug.Log("[Ad] reward video loaded");
    }

    public static bool isReady()
    {
        return s_Ready;
    }

    public static void showVideo()
    {
        s_Ready = false;
        Debug.Log("[Ad] reward video shown and watched");
        MonoSingleton<GameMgr>.Instance.ShowReward();
    }
}
