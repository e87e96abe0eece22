// Stand-ins for Google Analytics, GrowthPush and SocialConnector: hits are queued and logged on
// Dispatch, push calls and shares are logged; nothing leaves the machine.
using System.Collections.Generic;
using UnityEngine;

public class GAHit
{
    protected string text;
    public override string ToString() => text;
}
public class GALevel : GAHit { public GALevel(string level) { text = "level " + level; } }
public class GAEvent : GAHit { public GAEvent(string category, string action) { text = "event " + category + "/" + action; } }

public class GoogleAnalytics
{
    public static GoogleAnalytics instance { get; } = new GoogleAnalytics();
    readonly List<GAHit> queue = new List<GAHit>();
    public void Add(GAHit hit) => queue.Add(hit);
    public void Dispatch()
    {
        foreach (var hit in queue) Debug.Log("GoogleAnalytics: " + hit);
        queue.Clear();
    }
}

public static class GrowthPush
{
    public enum Environment { Unknown, Development, Production }
    public static void Initialize(int applicationId, string secret, Environment environment, bool debug, string senderId) => Debug.Log("GrowthPush: initialized");
    public static void TrackEvent(string name) => Debug.Log("GrowthPush: event " + name);
    public static void SetTag(string name) => Debug.Log("GrowthPush: tag " + name);
    public static void SetDeviceTags() => Debug.Log("GrowthPush: device tags");
    public static void ClearBadge() => Debug.Log("GrowthPush: badge cleared");
}

public static class SocialConnector
{
    public enum ServiceType { Twitter, Facebook }
    public static void PostMessage(ServiceType service, string text, string url, string imagePath) =>
        Debug.Log("Share to " + service + ": " + text.Replace("\n", " ") + " [" + imagePath + "]");
}
