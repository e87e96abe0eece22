/*
 * Holds float arrays set in the inspector, grouped by distance, and hands one out on request. The
 * short and long groups each hold one array, and the middle group picks one of its two at random.
 */
using UnityEngine;

/// <summary>
/// 敵の配置を決めるスクリプト
/// </summary>
public class EnemyArray : MonoBehaviour {
    //３＊９のマスの計算
    [SerializeField]
    float spriteWidth;
    [SerializeField]
    float spriteHeight;
    [SerializeField, Range(1, 10)]
    int check;
    [SerializeField, Range(1, 10)]
    int tempCheck;
    [SerializeField, Range(1, 10)]
    int selectEnemy;
    [SerializeField]
    int countX;
    [SerializeField]
    float spaceX;
    [SerializeField]
    GameObject objParent;
    [SerializeField]
    UISprite[] enemySps;
    [SerializeField]
    float[] arrays_1;
    [SerializeField]
    float[] arrays_2_180;
    [SerializeField]
    float[] arrays_3_140;
    [SerializeField]
    float[] arrays_4_160;

    float[][] shortArrays = new float[1][];           // 近距離
    float[][] middleArrays = new float[2][];          // 中距離
    float[][] longArrays = new float[1][];            // 遠距離
    // Use this for initialization
    void Start () {
        // The getters return null until Start has filled these slots.
        shortArrays [0] = arrays_1;

        middleArrays [0] = arrays_2_180;
        middleArrays [1] = arrays_3_140;
        longArrays [0] = arrays_4_160;
    }

    public float[] getShortArray() {
        return shortArrays [0];
    }

    public float[] getMiddleArray() {
        // With int arguments, Random.Range excludes the upper bound, so this picks index 0 or 1.
        return middleArrays [Random.Range(0,2)];
    }
    public float[] getLongArray() {
        return longArrays [0];
    }
}
