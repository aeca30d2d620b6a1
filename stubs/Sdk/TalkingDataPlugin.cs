// Stand-in for the TalkingData analytics plug-in: it logs the calls it would send.
using UnityEngine;

public class TalkingDataPlugin
{
    public static void SessionStarted(string appKey, string channelId)
    {
        Debug.Log("[TalkingData] session started " + appKey + " " + channelId);
    }

    public static void SetLogEnabled(bool enable)
    {
        Debug.Log("[TalkingData] log " + enable);
    }

    public static void SessionStoped()
    {
        Debug.Log("[TalkingData] session stopped");
    }
}
