using UnityEngine;

/// <summary>
/// 　空を飛ぶ敵のスクリプト
/// </summary>
public class FlyEnemy : Enemy {

    [SerializeField]
    Transform myTrans;
    [SerializeField]
    Vector2 moveSpeed;

    void OnEnable() {
        // Runs every 0.032 s; each step is scaled by that interval, so speed is per second.
        InvokeRepeating ("Move",0.5f, 0.032f);
    }

    void OnDisable() {
        CancelInvoke ();
    }

    void Move() {
        myTrans.Translate(moveSpeed * 0.032f);
    }

    void OnTriggerEnter2D (Collider2D c) {
        if (c.tag.Equals ("Player")) {
            HeadShot ();
            return;
        }
    }
}
