// Stand-ins for the Android ad plugin (AdMobPlugin) and analytics plugin (FlurryAndroid): each call is only
// printed on one line.
using System;

public static class AdMobPlugin
{
    public static void CreateInterstitialView(string unitId) => Console.WriteLine($"AdMobPlugin.CreateInterstitialView {unitId}");
    public static void requestInterstitalAd(bool isTesting) => Console.WriteLine($"AdMobPlugin.requestInterstitalAd {isTesting}");
}

public static class FlurryAndroid
{
    public static void onStartSession(string apiKey, bool enableLogging, bool enableTestMode) =>
        Console.WriteLine($"FlurryAndroid.onStartSession {apiKey} {enableLogging} {enableTestMode}");

    public static void logEvent(string eventId, bool timed) => Console.WriteLine($"FlurryAndroid.logEvent {eventId} {timed}");
    public static void endTimedEvent(string eventId) => Console.WriteLine($"FlurryAndroid.endTimedEvent {eventId}");
}
