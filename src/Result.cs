/*
 * Shows the end-of-session totals. ShowResult records whether the stage was cleared and activates
 * the object, which runs OnEnable. OnEnable fetches the bonuses, shows them as digit sprites, and
 * passes ShowAnimation to LoadingEnd. ShowAnimation combines PlayPart's eCount and cCount with
 * those bonuses into sumExp and sumCoin and displays them.
 */
using UnityEngine;

public class Result : MonoBehaviour {

  [SerializeField]
  GameObject ui;

  [SerializeField]
  UISprite nameSp;

  [SerializeField]
  UISprite charaSp;
  
  [SerializeField]
  GameObject cBalloon;

  [SerializeField]
  Number play;

  [SerializeField]
  Number goal;

  [SerializeField]
  Number exp;

  [SerializeField]
  Number coin;

  [SerializeField]
  GameObject expBonus1;

  [SerializeField]
  GameObject expBonus2;
  
  [SerializeField]
  GameObject expBnousC;
  
  [SerializeField]
  GameObject coinBonus1;
  
  [SerializeField]
  GameObject CoinBonusC;

  [SerializeField]
  UISprite expPercent10;

  [SerializeField]
  UISprite expPlus1;

  [SerializeField]
  UISprite expPlus10;
  
  [SerializeField]
  UISprite coinPlus1;
  
  [SerializeField]
  UISprite coinPlus10;
  
  [SerializeField]
  UISprite clearExpPercent10;
  
  [SerializeField]
  UISprite clearCoinPercent10;

  [SerializeField]
  int eBonus1;

  [SerializeField]
  int eBonus2;
  
  [SerializeField]
  int cBonus;
  
  [SerializeField]
  int[] clearBonus;
  
  [HideInInspector]
  public int sumExp ;
  
  public int sumCoin ;
  
  bool clear;

  public void ShowResult(bool clearFlag) {
  	// clear must be set before SetActive, because activation runs OnEnable, which reads it.
  	clear = clearFlag;
    gameObject.SetActive(true);
    
  	charaSp.spriteName = string.Format("kekka_c{0:d2}", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());
  	nameSp.spriteName = string.Format("kekka_n{0:d2}", SingletonMonoBehaviourFast<GameManager>.Instance.getChara());

    cBalloon.SetActive(SingletonMonoBehaviourFast<GameManager>.Instance.PlayAchive());
  }

  void OnEnable() {
    cBonus = SingletonMonoBehaviourFast<GameManager>.Instance.getCoinBonus();
		eBonus1 = SingletonMonoBehaviourFast<GameManager>.Instance.getExpBonus1();
		eBonus2 = SingletonMonoBehaviourFast<GameManager>.Instance.getExpBonus2();
		if (cBonus != 0) {
      coinBonus1.SetActive(true);
      // The bonus is split into digits; for example a bonus of 25 gives "bonus_num5" and
      // "bonus_num2". Only values from 0 to 99 produce single-digit sprite names.
      coinPlus1.spriteName = string.Format("bonus_num{0}", cBonus % 10);
      coinPlus10.spriteName = string.Format("bonus_num{0}", cBonus / 10);
    } else {
      coinBonus1.SetActive(false);
    }
		
		if (eBonus1 != 0) {
      expBonus1.SetActive(true);
      expPlus1.spriteName = string.Format("bonus_num{0}", eBonus1 % 10);
      expPlus10.spriteName = string.Format("bonus_num{0}", eBonus1 / 10);
    } else {
      expBonus1.SetActive(false);
    }

    if (eBonus2 != 0) {
      expBonus2.SetActive(true);
      // Only the tens digit of the percentage is shown; for example 20 gives "bonus_num2", and the
      // units digit is never displayed.
      expPercent10.spriteName = string.Format("bonus_num{0}", eBonus2 / 10);
    } else {
      expBonus2.SetActive(false);
    }
    
    
    if(clear) {
			expBnousC.SetActive(true);
			CoinBonusC.SetActive(true);
			// clearBonus is indexed by gameMode, so it needs one entry for each mode.
			clearExpPercent10.spriteName = string.Format("bonus_num{0}", clearBonus[SingletonMonoBehaviourFast<GameManager>.Instance.gameMode] / 10);
			clearCoinPercent10.spriteName = string.Format("bonus_num{0}", clearBonus[SingletonMonoBehaviourFast<GameManager>.Instance.gameMode] / 10);
    } else {
    	expBnousC.SetActive(false);
    	CoinBonusC.SetActive(false);
    }

    SingletonMonoBehaviourFast<GameManager>.Instance.LoadingEnd(ShowAnimation);
  }

  void OnDisable() {
  	// Hiding the UI on disable means the next showing stays hidden until ShowAnimation runs.
  	ui.SetActive(false);
  }

  void ShowAnimation() {
    ui.SetActive(true);
    SingletonMonoBehaviourFast<GameManager>.Instance.AdfurikunInterCall(60, 1F);
    play.setCount(SingletonMonoBehaviourFast<GameManager>.Instance.getPlayCount());
    goal.setCount(SingletonMonoBehaviourFast<GameManager>.Instance.getGoalCount());

    // The flat bonus is added first and the percentage rounds up. For example, eCount 40 plus
    // eBonus1 5 gives 45; with eBonus2 20, 45 × 0.2 = 9, giving 54.
    sumExp = SingletonMonoBehaviourFast<GameManager>.Instance.Play.eCount + eBonus1;
    sumExp += Mathf.CeilToInt(sumExp * (eBonus2 * 0.01F));
    
    
    // Coins get only the flat bonus here; no percentage applies unless the stage was cleared.
    sumCoin = SingletonMonoBehaviourFast<GameManager>.Instance.Play.cCount + cBonus;
		
		if(clear) {
			// The clear bonus applies to totals that already include the other bonuses. In the
			// example, a 10 percent clear bonus turns 54 into 54 + ceil(5.4) = 60.
			sumExp += Mathf.CeilToInt(sumExp * (clearBonus[SingletonMonoBehaviourFast<GameManager>.Instance.gameMode] * 0.01F));
			sumCoin += Mathf.CeilToInt(sumCoin * (clearBonus[SingletonMonoBehaviourFast<GameManager>.Instance.gameMode] * 0.01F));
		}
		exp.setCount(sumExp);
	  coin.setCount(sumCoin);
  }
}
