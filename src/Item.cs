/*
 * Base for pickups: getItem swaps in the effect sprite, and 0.2 s later hides the object and
 * restores the item sprite for reuse.
 */
using UnityEngine;

/// <summary>
/// アイテムとの当たり判定
/// </summary>
public class Item : MonoBehaviour {

    [SerializeField]
    UISprite mySprite;
    [SerializeField]
    string itemName;
    [SerializeField]
    string effectName;

    protected void getItem () {
        mySprite.spriteName = effectName;
        mySprite.MakePixelPerfect ();
        Invoke ("showEffect", 0.2f);
    }

    void showEffect () {
        gameObject.SetActive (false);
        mySprite.spriteName = itemName;
        mySprite.MakePixelPerfect ();
    }



}
