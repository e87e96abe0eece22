// Stand-ins for the ad SDKs (nend interstitials, Adfurikun banners, AppliPromotion's wall and
// adcrops' app list): no ad network is reached; what would be shown is kept as state and logged.
using System.Collections.Generic;
using UnityEngine;

namespace NendUnityPlugin.AD
{
    public class NendAdInterstitial
    {
        public static NendAdInterstitial Instance { get; } = new NendAdInterstitial();
        public int shownCount;
        public void Load(string apiKey, string spotId) => Debug.Log("Nend: interstitial loaded");
        public void Show()
        {
            shownCount++;
            Debug.Log("Nend: interstitial shown");
        }
    }
}

public class AdfurikunUtility : MonoBehaviour
{
    public enum AdSize { BANNER, CUSTOM }
    public readonly List<string> registered = new List<string>();
    public readonly HashSet<int> shown = new HashSet<int>();

    public void addCustomCenter(string appId, bool iPad) => Register(appId);
    public void addCustomSizeAd(string appId, AdSize size, bool iPad) => Register(appId);

    void Register(string appId)
    {
        registered.Add(appId);
        Debug.Log("Adfurikun: banner slot " + (registered.Count - 1) + " registered");
    }

    public void showCustomSizeAd(int index)
    {
        if (index >= registered.Count || !shown.Add(index)) return;
        Debug.Log("Adfurikun: banner " + index + " shown");
    }

    public void hideCustomSizeAd(int index)
    {
        if (shown.Remove(index)) Debug.Log("Adfurikun: banner " + index + " hidden");
    }
}

public class APUnityPluginSetting
{
    public const string AndroidAppKey = "androidAppKey";
    public const string isClose = "isClose";
    public readonly Dictionary<string, object> values = new Dictionary<string, object>();
    public void setParam(string key, object value) => values[key] = value;
}

public static class APUnityPlugin
{
    public static void ShowAppliPromotionWall(APUnityPluginSetting setting) => Debug.Log("AppliPromotion: wall shown");
}

public static class Binding
{
    public static void ChkAppListView() => Debug.Log("adcrops: app list shown");
}
