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
        // Runs every 0.032 s, and each step is scaled by frame delta rather than the invoke
        // interval, so speed depends on frame rate.
        InvokeRepeating ("Move",0.5f, 0.032f);
    }

    void OnDisable() {
        CancelInvoke ();
    }

    void Move() {
        myTrans.Translate(moveSpeed * Time.deltaTime);
    }

    void OnTriggerEnter2D (Collider2D c) {
        if (c.tag.Equals ("Player")) {
            HeadShot ();
            return;
        }
    }
}
