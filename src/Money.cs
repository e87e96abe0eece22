/*
 * Adds one coin to the play score when the player touches it, then calls getItem.
 */
using UnityEngine;

public class Money : Item {

  void OnTriggerEnter2D(Collider2D c) {
    if (c.tag.Equals("Player")) {
      SingletonMonoBehaviourFast<GameManager>.Instance.Play.addCoin(1);
      getItem();
    }
  }

}
