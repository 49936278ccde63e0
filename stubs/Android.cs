// Stand-in for the bridge to the Android activity and for the activity itself (billing, rewarded video).
// It prints and records each call. Billing answers unpaid unless a test sets Paid; the video is only recorded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal AndroidJavaObject() { }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();

        public void Call(string methodName, params object[] args) => AndroidActivity.Receive(methodName, args);

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }

    public static class AndroidActivity
    {
        public static readonly List<string> Calls = new List<string>();
        public static string GetNumAnswer = "0";
        public static bool Paid;

        // Answers go back as UnitySendMessage("GiftManager", method, value) does.
        internal static void Receive(string methodName, object[] args)
        {
            var call = string.Join(" ", args.Prepend(methodName));
            Console.WriteLine("activity: " + call);
            Calls.Add(call);
            var giftManager = GameObject.Find("GiftManager");
            if (giftManager == null) return;
            if (methodName == "GetNum") giftManager.SendMessage("GetNum", GetNumAnswer);
            if (methodName == "AndroidPay" && Paid) giftManager.SendMessage("PaySuccess", args[0]);
        }
    }
}
