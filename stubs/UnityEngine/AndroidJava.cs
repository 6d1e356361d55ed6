// Stand-in for Unity's Java bridge and the Java side behind it: UnityPlayer and the ad SDK's activity,
// whose ad and button are made up on the spot. A Java class is the C# type of the same full name here.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly Type type;
        readonly object target;

        internal AndroidJavaObject(Type type, object target)
        {
            this.type = type;
            this.target = target;
        }

        public T GetStatic<T>(string fieldName)
        {
            object value = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value.GetType(), value) : (T)value;
        }

        public void Call(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)type.InvokeMember(methodName, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, target, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(typeof(AndroidJavaClass).Assembly.GetType(className, true), null)
        {
        }
    }
}

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static AdSdkActivity currentActivity = new AdSdkActivity();

        // Sends the message to the method of that name on the GameObject of that name.
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            GameObject.Find(gameObjectName)?.SendMessage(methodName, message);
        }
    }

    // The ad SDK's Android activity, as the plug-in calls it.
    public class AdSdkActivity
    {
        const string plugin = "UnityDordevelSDKPlugin";
        // A blank 2×1 PNG.
        const string buttonImage = "iVBORw0KGgoAAAANSUhEUgAAAAIAAAABCAYAAAD0In+KAAAAC0lEQVR42mNggAIAAAkAAWj2z04AAAAASUVORK5CYII=";

        // What LoadAd, RunButtonAction and SendEvent were called with, one entry a call.
        public readonly List<string> Calls = new List<string>();
        bool adReady;

        public void LoadAd(bool showOnStart)
        {
            Calls.Add("LoadAd(" + showOnStart + ")");
            adReady = true;
        }

        public bool isAdReady()
        {
            return adReady;
        }

        // Shows the ready ad, which the player then closes.
        public void ShowAd()
        {
            if (!adReady)
                return;
            adReady = false;
            UnityPlayer.UnitySendMessage(plugin, "MessageHandler", "ad_closed");
        }

        public void LoadButton()
        {
            UnityPlayer.UnitySendMessage(plugin, "ButtonReceiver", JsonSerializer.Serialize(new { text = "See also", image = buttonImage }));
        }

        public void RunButtonAction()
        {
            Calls.Add("RunButtonAction()");
        }

        public void SendEvent(params string[] values)
        {
            Calls.Add("SendEvent(" + string.Join(", ", values) + ")");
        }
    }
}
