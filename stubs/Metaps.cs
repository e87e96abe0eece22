// Stand-in for the Metaps offer wall SDK: Initialize finishes at once, the wall completes no offer;
// points come only when a test calls retrievePoints itself.
using UnityEngine;

public static class MetapsPluginAndroid
{
    public class Offer { }
    public delegate void RetrievePoints(int points, Offer offer);
    public delegate void FinalizeOfferOnError(Offer offer);

    public static RetrievePoints retrievePoints;
    public static FinalizeOfferOnError finalizeOfferOnError;
    static bool initialized;

    public static int SdkModeProduction() => 0;
    public static void Initialize(string applicationId, bool runOnStart, int mode) => initialized = true;
    public static bool IsInitializationFinished() => initialized;
    public static void RunInstallReport() => Debug.Log("Metaps: install report");
    public static void LaunchOfferWall(string userId, string scenario) => Debug.Log("Metaps: offer wall shown");
}
