/*
 * Moves an enemy around the area bounded by GameManager's LeftX, RightX, BottomY and TopY. After
 * 0.5 s it tweens to a random point over 6 s, waits 1.5 s and repeats. A tap hides it, counts the
 * knockout, adds coins and notifies the tutorial when the tutorial is active.
 */
using UnityEngine;

/// <summary>
/// タップ画面上の敵を動かすスクリプト。
/// </summary>
public class TapEnemy : MonoBehaviour {
    [SerializeField]
    Transform myTrans;
    public int type;
    [SerializeField]
    Transform childTrans;
    [SerializeField]
    CircleCollider2D circle;
    [SerializeField]
    SpriteRenderer spr;
    [SerializeField]
    UI2DSpriteAnimation anime;

    void OnEnable() {
        Invoke("MoveEnemy",0.5f);
    }

    void OnDisable() {
        // Stopping the timer and the tween means a hidden enemy starts fresh on its next enable.
        CancelInvoke ("MoveEnemy");
        iTween.Stop(gameObject);
    }

    void MoveEnemy () {
        float moveX = Random.Range(GameManager.Instance.LeftX, GameManager.Instance.RightX);
        float moveY = Random.Range(GameManager.Instance.BottomY, GameManager.Instance.TopY);
        // Turns the enemy to face its direction of travel.
        if (moveX < myTrans.position.x) {
            myTrans.turnRotateY (true);
        } else {
            myTrans.turnRotateY (false);
        }
        // z is set equal to the target y.
        iTween.MoveTo (gameObject, iTween.Hash ("x", moveX, "y", moveY,"z", moveY,
            "time", 6f,
            "oncomplete","Complete",
            "easetype", iTween.EaseType.linear
        ));

    }

    void Complete () {
        Invoke ("MoveEnemy", 1.5f);
    }

    // NGUIのタップ。敵が消えてコインが入る
    void OnClick () {
        // Taps are ignored while tapIgnore is set, as during most tutorial steps.
        if (GameManager.Instance.tapIgnore) return;
        gameObject.SetActive (false);
        GameManager.Instance.addKnockHomeEnemy ();
        GameManager.Instance.addMyEnemyCoin (GameManager.Instance.getDropCoins ());
        if (GameManager.Instance.tutorialFlag) GameManager.Instance.ScenarioMessage ("TutorialEnemyTap");
    }
}
