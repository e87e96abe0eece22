/*
 * Adds its configured point value as experience when the player touches it, then runs the shared
 * pickup effect.
 */
using UnityEngine;

/// <summary>
/// ボスに与えるダメージを保持するアイテムのスクリプト。
/// </summary>
public class EXP : Item {

    [SerializeField]
    int point;

    void OnTriggerEnter2D (Collider2D c) {
        if (c.tag.Equals ("Player")) {
            GameManager.Instance.Play.addExp(point);
            getItem ();
            return;
        }
    }
}
