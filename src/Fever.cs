/*
 * Calls addFever on the play manager when the player touches it, then runs the pickup effect.
 */
using UnityEngine;

/// <summary>
/// フィーバーアイテムのスクリプト
/// </summary> 
public class Fever : Item {
    
    void OnTriggerEnter2D (Collider2D c) {
        if (c.tag.Equals ("Player")) {
            GameManager.Instance.Play.addFever ();
            getItem ();
            return;
        }
    }
}
