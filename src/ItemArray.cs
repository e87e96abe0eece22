/*
 * Holds lists of 2D positions set in the inspector, grouped into a short pool, a long pool, a
 * special pool and one single list, and hands out one list at random on request. Awake copies the
 * serialized arrays into the pools through FloorSetting. OnEnable reads GameManager's gameMode to
 * decide how many entries of the short and long pools can be drawn. The getters return the
 * serialized arrays themselves, because array assignment copies only the reference, so a caller
 * that edits a returned list changes it for every later draw.
 */
using UnityEngine;


public class ItemArray : MonoBehaviour {

	[SerializeField]
	float spriteWidth; 				// 1개의 스프라이트 가로값
	
	[SerializeField]
	float spriteHeight;				// 1개의 스프라이트 세로값
	
	[SerializeField]
	[Range(1, 10)]
	int countX; 					// 생성할 세로줄의 개수

	[SerializeField]
	[Range(1, 10)]
	int countY;

	[SerializeField]
	[Range(1, 10)]
	int tempX;

	[SerializeField]
	[Range(1, 10)]
	int tempY;
	
	/// <summary>
	/// This is the exclusive upper bound for the random index into shortArrays, and longMax plays
	/// the same role for longArrays; OnEnable overwrites whatever value the inspector holds.
	/// </summary>
	[SerializeField]
	int shortMax;
	
	[SerializeField]
	int longMax;

	[SerializeField]
	float spaceX; 					// 스프라이트 간의 가로 간격
	
	[SerializeField]
	float spaceY; 					// 스프라이트 간의 세로 간격
	
	[SerializeField]
	GameObject objParent; 			// 자식으로 위치할 부모객체
	
	[SerializeField]
	GameObject createObj; 			// 생성할 객체
	
	[SerializeField]
	Vector2[] arrays_3_1;
	
	[SerializeField]
	Vector2[] arrays_3_2;

	[SerializeField]
	Vector2[] arrays_3_3_a;
	
	[SerializeField]
	Vector2[] arrays_3_3_b;
	
	[SerializeField]
	Vector2[] arrays_3_3_c;
	
	[SerializeField]
	Vector2[] arrays_5_1;
	
	[SerializeField]
	Vector2[] arrays_5_2;

	[SerializeField]
	Vector2[] arrays_5_3;
	
	[SerializeField]
	Vector2[] arrays_8_1;
	
	[SerializeField]
	Vector2[] arrays_8_2_a;

	[SerializeField]
	Vector2[] arrays_8_2_b;
	
	[SerializeField]
	Vector2[] arrays_8_2_c;
	
	[SerializeField]
	Vector2[] arrays_8_2_d;
	
	[SerializeField]
	Vector2[] arrays_8_3_a;

	[SerializeField]
	Vector2[] arrays_8_3_b;
	
	[SerializeField]
	Vector2[] arrays_j;
	
	[SerializeField]
	Vector2[] arrays_5_4;

	[SerializeField]
	Vector2[] arrays_5_5;

	/// <summary>
	/// These sizes match the slots that FloorSetting fills: eight short lists, seven long lists and
	/// two special lists.
	/// </summary>
	Vector2[][] shortArrays = new Vector2[8][];
	Vector2[][] longArrays = new Vector2[7][];
	Vector2[][] spArrays = new Vector2[2][];
	Vector2[] holeArrays = new Vector2[1];

  void Awake(){
		FloorSetting();
  }

  void OnEnable() {
    // When gameMode is 0, Random.Range(0, 5) can only pick indices 0 to 4, so just the first five
    // short lists appear; in any other mode all eight can appear. The long pool works the same
    // way, with 3 against 7.
    shortMax = (SingletonMonoBehaviourFast<GameManager>.Instance.gameMode == 0) ? 5 : 8;
		longMax = (SingletonMonoBehaviourFast<GameManager>.Instance.gameMode == 0) ? 3 : 7;
  }

  void FloorSetting() {
    shortArrays[0] = arrays_3_1;
    shortArrays[1] = arrays_3_2;
    shortArrays[2] = arrays_3_3_a;
   	shortArrays[3] = arrays_3_3_b;
   	shortArrays[4] = arrays_3_3_c;
   	shortArrays[5] = arrays_5_1;
   	shortArrays[6] = arrays_5_2;
    shortArrays[7] = arrays_5_3;
    // The long pool is not in declaration order: slots 1 and 2 hold the _c and _d lists and slots
    // 3 and 4 hold _a and _b. With longMax set to 3, the draw therefore comes only from 8_1, 8_2_c
    // and 8_2_d.
    longArrays[0] = arrays_8_1;
    longArrays[1] = arrays_8_2_c;
    longArrays[2] = arrays_8_2_d;
    longArrays[3] = arrays_8_2_a;
    longArrays[4] = arrays_8_2_b;
    longArrays[5] = arrays_8_3_a;
    longArrays[6] = arrays_8_3_b;
    spArrays[0] = arrays_5_4;
    spArrays[1] = arrays_5_5;
    holeArrays = arrays_j;
  }

	public Vector2[] getShortArray() {
  	  // The integer overload of Random.Range excludes its maximum, so the index ranges from 0 to
  	  // shortMax - 1.
  	  return shortArrays[Random.Range(0, shortMax)];
    }
    
    public Vector2[] getLongArray() {
       return longArrays[Random.Range(0, longMax)];
    }
    
    public Vector2[] getSpArray() {
       // This draw ignores gameMode and always picks one of the two special lists.
       return spArrays[Random.Range(0, 2)];
    }

    public Vector2[] getHoleArray() {
       return holeArrays;
    }

}
