// Stand-in for the Lobi ranking SDK: no server; a player is not signed in unless a test sets
// signedIn. SendRanking keeps each ranking's score and answers the callback with "success".
using System.Collections.Generic;
using UnityEngine;

namespace Kayac.Lobi.SDK
{
    public static class LobiCoreBridge
    {
        public static bool signedIn;
        public static bool IsReady() => signedIn;
    }

    public static class LobiRankingAPIBridge
    {
        public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static void SendRanking(string gameObjectName, string callbackMethodName, string rankingId, long score)
        {
            scores[rankingId] = score;
            Debug.Log("Lobi: " + rankingId + " = " + score);
            GameObject.Find(gameObjectName)?.SendMessage(callbackMethodName, "success");
        }
    }

    public static class LobiRankingBridge
    {
        public static void PresentRanking() => Debug.Log("Lobi: ranking shown");
    }
}
