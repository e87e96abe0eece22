/*
 * Each time the object is enabled, checks the assigned Animation every frame and deactivates the
 * object once it stops playing.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// アニメーション終了後に非表示にするスクリプト
/// </summary>
public class EnemyOut : MonoBehaviour {
    
    [SerializeField]
    Animation anime;

	void OnEnable () {
        StartCoroutine (AnimationCheck ());
	}

    IEnumerator AnimationCheck () {
        while (anime.isPlaying) {
            yield return 0;
        }
        gameObject.SetActive (false);
    }
}
