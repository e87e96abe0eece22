/*
 * Logs the name of any object tagged Enemy that collides with this one.
 */
using UnityEngine;

/// <summary>
/// ゲームオーバー判定のスクリプト
/// </summary>
public class GameOver : MonoBehaviour {

	void OnCollisionEnter2D (Collision2D c) {
        if (c.gameObject.tag.Equals ("Enemy")) {
            Debug.Log ("name : " + c.gameObject.name);
        }
    }
}
