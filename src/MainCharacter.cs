/*
 * Plays the level-up sequence. LevelUP switches the character, sets a white sprite from the
 * current character, then plays two animations in turn. During the second animation the sprite
 * alternates between the previous and next images at shrinking intervals. Afterwards the timing
 * and flags reset, the level-up dialog opens and the next character is selected.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ゲーム上でキャラクターが走るスクリプト
/// </summary>

public class MainCharacter : Character {
    [SerializeField]
    string prev;
    [SerializeField]
    string next;
    [SerializeField]
    bool changeFlag;
    [SerializeField]
    UISprite white;
    [SerializeField]
    Animation anime1;
    [SerializeField]
    Animation anime2;
    [SerializeField]
    float animationTime = 1.0f;

    void Start () {
        ChangCharacter (GameManager.Instance.getChara());
    }

    void LevelUP () {
        ChangCharacter (GameManager.Instance.getChara());
        prev = "white_" + GameManager.Instance.getChara ();
        next = "white_" + GameManager.Instance.getLevel();
        white.spriteName = prev;
        StartCoroutine("AnimeCheck1");
    }

    IEnumerator AnimeCheck1 () {
        anime1.gameObject.SetActive (true);
        while (anime1.isPlaying) {
            yield return 0;
        }
        Debug.Log("anime1 End");
        StartCoroutine("AnimeCheck2");
    }

    IEnumerator AnimeCheck2 () {
        chara.enabled = false;
        anime2.gameObject.SetActive (true);
        while (anime2.isPlaying) {
            yield return new WaitForSeconds(animationTime);
            // The first swap shows next, because changeFlag starts false.
            white.spriteName = changeFlag ? prev : next;
            changeFlag = !changeFlag;
            // The interval divides by 1.5 each swap, with a 0.075 s floor: 1.0, 0.667, 0.444,
            // 0.296, and so on down to 0.075.
            animationTime /= 1.5f;
            animationTime = Mathf.Max(animationTime, 0.075f);
        }
        Debug.Log("anime2 End");
        yield return new WaitForSeconds(0.5f);
        // Reset so the next level-up starts from the same sprite order and timing.
        changeFlag = false;
        animationTime = 1.0f;
        anime1.gameObject.SetActive (false);
        anime2.gameObject.SetActive (false);
        GameManager.Instance.dialog.ShowLevelUPDialog ();
        GameManager.Instance.nextChara ();
        chara.enabled = true;
    }
}
