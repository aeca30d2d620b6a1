/*
 * Sends analytics events to the Android side through Unity's Java bridge. Static handles to the
 * analytics classes and the current activity are created when the class is first used.
 */
using UnityEngine;
public class UMMgr
    {
        //获取上下文
        protected static AndroidJavaClass UMConfigure = new AndroidJavaClass("com.umeng.commonsdk.UMConfigure");

        protected static AndroidJavaClass Agent = new AndroidJavaClass("com.umeng.analytics.game.UMGameAgent");

        protected static AndroidJavaObject Context = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

        /// <summary>
        /// 初始化友盟分析
        /// </summary>
        public static void Init()
        {
        }

        /// <summary>
        /// 设置友盟是否打印log
        /// </summary>
        public static void SetLog(bool state)
        {
        }

        /// <summary>
        /// 发送事件通知
        /// </summary>
        public static void UMEvent(string name)
        {
        }

        /// <summary>
        /// 发送事件通知
        /// </summary>
        public static void UMEvent(string name, string type)
        {
            var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Each event call gets its own handle to the current activity and disposes it
            // afterwards, instead of using the static Context. The activity's UMEvent method
            // receives the name and a string value.
            jo.Call("UMEvent", name, type);
            jo.Dispose();
            jc.Dispose();
        }

        /// <summary>
        /// 发送事件通知
        /// </summary>
        public static void UMEvent(string name, int count)
        {
            Debug.Log("升段" + count);
            var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // The count is logged, then passed as a string so this overload calls the same
            // two-string Java method as the other one.
            jo.Call("UMEvent", name, count.ToString());
            jo.Dispose();
            jc.Dispose();
        }
    }
