// Stand-in for the AppC Cloud store SDK: item counts per id, kept in memory. No purchase is made
// here: OpenPurchaseView buys nothing, so the store answers unpaid unless a test sets a count.
using System.Collections.Generic;
using UnityEngine;

public class AppCCloud
{
    public enum API { IAP }

    public class PurchaseApi
    {
        internal static readonly Dictionary<string, int> counts = new Dictionary<string, int>();
        public int GetItemCount(string id) => counts.TryGetValue(id, out var n) ? n : 0;
        public void SetItemCount(string id, int count) => counts[id] = count;
        public void AddItemCount(string id, int count) => counts[id] = GetItemCount(id) + count;
        public void OpenPurchaseView() => Debug.Log("AppCCloud: purchase view opened");
    }

    public PurchaseApi Purchase { get; } = new PurchaseApi();
    public AppCCloud SetMK_iOS(string mediaKey) => this;
    public AppCCloud On(API api) => this;
    public AppCCloud Start() => this;
}
