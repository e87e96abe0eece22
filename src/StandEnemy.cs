/*
 * A stationary enemy that is knocked out through HeadShot when the player touches it.
 */
using UnityEngine;

/// <summary>
/// 固定される敵のスクリプト
/// </summary>
public class StandEnemy : Enemy {

    void OnTriggerEnter2D (Collider2D c) {
        if (c.tag.Equals ("Player")) {
            HeadShot ();
            return;
        }
    }
}
