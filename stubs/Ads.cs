// Stand-ins for the two ad SDKs the Decorations scripts call: Unity Ads (UnityEngine.Advertisements)
// and the AppLovin plugin (global class AppLovin). No ad network is reachable here: no ad is ready
// unless a test or the host's `ad` command makes one available, with the result it ends with.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static ShowResult? available;
        public static bool isSupported { get { return true; } }
        public static void Initialize(string appId, bool testMode) { }
        public static bool IsReady(string zoneId = null) { return available != null; }

        // Plays the one available ad and reports how it ended.
        public static void Show(string zoneId = null, ShowOptions options = null)
        {
            if (available == null) return;
            var result = available.Value;
            available = null;
            EngineLoop.Print("[ad] Unity ad " + result);
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }

        // Not the SDK's: makes one ad available, ending with this result.
        public static void MakeAvailable(ShowResult? result) { available = result; }
        internal static void Reset() { available = null; }
    }
}

public static class AppLovin
{
    static bool preloaded;
    static string listener;
    public static void SetSdkKey(string key) { }
    public static void InitializeSdk() { }
    public static void PreloadInterstitial() { }
    public static bool HasPreloadedInterstitial() { return preloaded; }

    // Events go by SendMessage to onAppLovinEventReceived on the named object.
    public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }

    // Shows the interstitial: it reports DISPLAYEDINTER now and HIDDENINTER when it closes, one
    // second of real time later (game time may be paused meanwhile).
    public static void ShowInterstitial()
    {
        if (!preloaded) return;
        preloaded = false;
        EngineLoop.Print("[ad] AppLovin interstitial");
        Send("DISPLAYEDINTER");
        EngineLoop.After(30, () => Send("HIDDENINTER"));
    }

    static void Send(string ev)
    {
        var go = listener == null ? null : GameObject.Find(listener);
        if (go != null) go.SendMessage("onAppLovinEventReceived", ev);
    }

    // Not the SDK's: makes one interstitial available.
    public static void MakeAvailable(bool available) { preloaded = available; }
    internal static void Reset() { preloaded = false; listener = null; }
}
