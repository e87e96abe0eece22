/*
 * Keeps the BGM and SE buttons' sprites in step with GameManager's sound flags. It applies both
 * flags on Start, and each button press toggles its flag and shows the returned value.
 */
using UnityEngine;

public class Setting : MonoBehaviour {
    [SerializeField]
    UIButton bgm;
    [SerializeField]
    UIButton se;

    void Start () {

        Debug.Log ("BGM ON");
        ChangeBGM (GameManager.Instance.getBgmFlag ());
        ChangeSE (GameManager.Instance.getSeFlag ());
    }
    //Music button
    public void OnBgmButton () {
        ChangeBGM (GameManager.Instance.turnBgmFlag ());
    }
    //SE button
    public void OnSeButton () {
        ChangeSE (GameManager.Instance.turnSeFlag ());
    }

    void ChangeBGM (bool onoff) {
        // A false flag shows the on sprite and a true flag shows the off sprite.
        if (!onoff) {
            Debug.Log ("BGM ON");
            bgm.normalSprite = "on";
        } else {
            Debug.Log ("BGM OFF");
            bgm.normalSprite = "off";
        }

    }
    void ChangeSE (bool onoff) {
        if (!onoff) {
            Debug.Log ("SE ON");
            se.normalSprite = "on";
        } else {
            Debug.Log ("SE OFF");
            se.normalSprite = "off";
        }

    }
}
