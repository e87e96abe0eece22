/*
 * Controls the runner and a second body, player2, which copies each jump 0.08 seconds later.
 * Sprite names for both come from the character number. jumpCount allows a double jump, and any
 * collision counts as landing and resets it. Trigger tags decide what happens: damage knocks both
 * bodies loose and marks game over on PlayPart, enemies give a bounce, GameOver straightens the
 * bodies and calls PlayPart.GameOver, Fever ends fever, and GameClear waits for landing before
 * playing the clear animation.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {

  [SerializeField]
  bool controllFlag;

  [SerializeField]
  UISprite character;

  [SerializeField]
  UISprite character2;

  [SerializeField]
  Transform body;

  [SerializeField]
  Transform body2;

  [SerializeField]
  UISpriteAnimation spAnime;

  [SerializeField]
  UISpriteAnimation spAnime2;

  [SerializeField]
  TweenRotation rotateAnime;

  [SerializeField]
  TweenRotation rotateAnime2;

  /// <summary>
  /// 0 means on the ground and 1 or 2 means jumps already used. Jump refuses at 2 or more, damage
  /// sets it to 3, and AnimationCheck waits for it to return to 0.
  /// </summary>
  [SerializeField]
  int jumpCount;

  [SerializeField]
  string jumpSpName;

  [SerializeField]
  string jumpSpName2;

  [SerializeField]
  Vector2 jumpPower;

  [SerializeField]
  GameObject dEffect;

  [SerializeField]
  GameObject plaster;

  [SerializeField]
  GameObject dust;

  [SerializeField]
  Animation PlayerClear;

  [SerializeField]
  Rigidbody2D player2;

  [SerializeField]
  BoxCollider2D player2C;

  void OnEnable() {
    // Land runs first so that a spin or jump count left from the previous session is cleared.
    Land();
    controllFlag = true;
    transform.localPositionXY(0, -110);
    player2.transform.localPositionXY(-70, 0);

    body.localPositionXY(0, 0);
    body2.transform.localPositionXY(0, 0);

    // The d2 format pads the character number to two digits; for character 3 the sprite is
    // "run03_1" and the jump sprite is "twojump03".
    character.spriteName = string.Format("run{0:d2}_1", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
    character2.spriteName = string.Format("g_run{0:d2}_1", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
    jumpSpName = string.Format("twojump{0:d2}", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
    jumpSpName2 = string.Format("g_twojump{0:d2}", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());

    spAnime.namePrefix = string.Format("run{0:d2}_", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
    spAnime2.namePrefix = string.Format("g_run{0:d2}_", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
  }

  public void Jump() {
    // Two jumps are allowed before landing. controllFlag turns false after damage, an Ignore or
    // GameOver contact, or a clear.
    if (jumpCount >= 2 || !controllFlag) return;

    SingletonMonoBehaviourFast<GameManager>.Instance.JumpSE();

    dust.SetActive(false);
    jumpCount++;
    spAnime.enabled = false;
    spAnime2.enabled = false;


    GetComponent<Rigidbody2D>().velocity = jumpPower;
    // The follower gets the same velocity 0.08 seconds later. Player2Jump checks jumpCount at that
    // moment, so the follower spins only if the count is still 2 when it fires.
    Invoke("Player2Jump", 0.08F);

    // The second jump starts the spin tween and switches to the jump sprite. Land later stops the
    // spin and turns the run animation back on.
    if (jumpCount == 2) {
      rotateAnime.enabled = true;
      character.spriteName = jumpSpName;
    }
  }

  void Land()
  {
    // Rotation is reset only when a jump has happened, since the spin tweens run only on a second
    // jump.
    if(jumpCount > 0)
    {
    	rotateAnime.enabled = false;
    	rotateAnime2.enabled = false;
    	body.rotation = Quaternion.identity;
    	body2.rotation = Quaternion.identity;
    }
  	
    dust.SetActive(true);
  	jumpCount = 0;
    spAnime.enabled = true;
    spAnime2.enabled = true;
  }

  /// <summary>
  /// Any collision counts as a landing, whatever was hit.
  /// </summary>
  void OnCollisionEnter2D(Collision2D c) {
  	Land();
  }

  void OnTriggerEnter2D(Collider2D c) {

    // Item contacts need nothing here; they are matched only so they do not reach the error log.
    if (c.tag.Equals("Item")) {
    } else if (c.tag.Equals("Damage")) {
      // A count of 3 blocks Jump and keeps AnimationCheck waiting.
      jumpCount = 3;
      dust.SetActive(false);
      
   	
      SingletonMonoBehaviourFast<GameManager>.Instance.DamageSE();
      SingletonMonoBehaviourFast<GameManager>.Instance.Play.setGameOver();
		
      controllFlag = false;

      // Turning the colliders into triggers lets both bodies fall through the ground. Freeing
      // rotation and applying the impulse at the off-centre world point (5, 0) sends them
      // spinning.
      GetComponent<Collider2D>().isTrigger = true;
      GetComponent<Rigidbody2D>().fixedAngle = false;
      GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(0.5F, 2F), Vector2.right * 5, ForceMode2D.Impulse);

      player2C.isTrigger = true;
      player2.fixedAngle = false;
      player2.AddForceAtPosition(new Vector2(0.5F, 2F), Vector2.right * 5, ForceMode2D.Impulse);

      dEffect.SetActive(true);
      // The effect is placed halfway between the player and the hazard; after 0.25 seconds
      // HideEffect swaps it for the plaster.
      dEffect.transform.positionXY((c.gameObject.transform.position + transform.position) / 2F);
      Invoke("HideEffect", 0.25F);

    } else if (c.tag.Equals("Enemy")) {
      // Stomping an enemy leaves one jump available and bounces the player at 80 percent of
      // jumpPower; for example (0, 10) becomes (0, 8).
      jumpCount = 1;
      GetComponent<Rigidbody2D>().velocity = jumpPower / 1.25F;
      Invoke("Player2Jump2", 0.08F);
      SingletonMonoBehaviourFast<GameManager>.Instance.addKnockPlayEnemy();
    } else if (c.tag.Equals("Ignore")) {
      controllFlag = false;
    } else if (c.tag.Equals("GameOver") && SingletonMonoBehaviourFast<GameManager>.Instance.Play.getStartFlag()) 
    {
      	SingletonMonoBehaviourFast<GameManager>.Instance.Play.GameOver();
      controllFlag = false;
      GetComponent<Collider2D>().isTrigger = false;
      GetComponent<Rigidbody2D>().fixedAngle = true;
      body.rotation = Quaternion.identity;
      body2.rotation = Quaternion.identity;
      body.transform.localPositionXY(0, 0);
      body2.transform.localPositionXY(0, 0);

      transform.rotation = Quaternion.identity;
      
      dEffect.SetActive(false);
      plaster.SetActive(false);
      player2C.isTrigger = false;
      player2.fixedAngle = true;
      player2.transform.rotation = Quaternion.identity;
    } else if (c.tag.Equals("Fever")) {
      SingletonMonoBehaviourFast<GameManager>.Instance.Play.FeverEnd();
    } else if (c.tag.Equals("GameClear")) {
      controllFlag = false;

      // AnimationCheck is started before GameClear so that the clear animation waits for the
      // player to land.
      StartCoroutine("AnimationCheck");
      SingletonMonoBehaviourFast<GameManager>.Instance.Play.GameClear();

    } else {
      Debug.Log("ERROR ERROR ERROR ERROR " + c.name);
    }
  }

	/// <summary>
	/// Waits until landing resets jumpCount to 0, plays the clear animation, then calls GameEnd to
	/// open the results.
	/// </summary>
	IEnumerator AnimationCheck() {
		  while(jumpCount !=0) yield return 0;
		  
	    PlayerClear.Play();

      while (PlayerClear.isPlaying) yield return 0;

      SingletonMonoBehaviourFast<GameManager>.Instance.Play.GameEnd();
	}

  void Player2Jump() {
    player2.velocity = jumpPower;

    if (jumpCount == 2) {
      rotateAnime2.enabled = true;
      character2.spriteName = jumpSpName2;
    }
  }

  void Player2Jump2() {
    player2.velocity = jumpPower / 1.25F;
  }

  void HideEffect() {
    dEffect.SetActive(false);
    plaster.SetActive(true);
  }
}
