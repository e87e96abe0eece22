/*
 * Base for enemies: HeadShot hides the enemy and shows an effect at its position.
 */
using UnityEngine;

/// <summary>
/// 各敵用の親クラス
/// </summary>
public class Enemy : MonoBehaviour {

    protected void HeadShot () {
        gameObject.SetActive (false);
        GameManager.Instance.Play.ShowEffect (transform.position);
    }
}
