using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// EnemyPools.Prefab에 Scirpts
public class EnemyPool : MonoBehaviour
{
    public GameObject prefab;
    [SerializeField] Sprite sp1;
    [SerializeField] Sprite sp2;

    /// <summary>
    /// 풀에 포함된 오브젝트의 최대 개수
    /// </summary>
    public int maxCount = 20;

    /// <summary>
    /// 풀에 들어있는 오브젝트 리스트
    /// </summary>
    private List<TapEnemy> pooledObjectList
        = new List<TapEnemy>();

    /*몬스터 생성 위치 조정 스크린 전체 -960~960 오른쪽 상단 시작으로 왼쪽 하단까지*/
    [SerializeField] float scales = 140f; //몬스터 사이 간격
    [SerializeField] float radius = 50f; //몬스터 생성 위치 기준값
    [SerializeField] Vector2 centers = new Vector2(0, -10); //몬스터 생성 기반 센터 값
    [SerializeField] int rate = 5; // 출현 비율

    public int GetActiveCount()
    {
        // Counts only entries whose own active flag is set, so an enemy under an inactive parent
        // still counts; destroyed entries left in the list would throw here until GetInstance
        // prunes them.
        return pooledObjectList.Where(c => c.gameObject.activeSelf).Count();
    }

    /// <summary>
    /// When every entry is active and the list has reached maxCount, nothing is spawned and the
    /// call returns silently.
    /// </summary>
    public void GetInstance(float x, float yz)
    {
        // 리스트 내의 null 요소를 모두 삭제한다.
        pooledObjectList.RemoveAll(obj => obj == null);

        // 리스트를 돌며 비활성화된 오브젝트를 찾는다.
        foreach (TapEnemy obj in pooledObjectList)
        {
            // 이건 활성화가 안돼있다는 말, 즉 넣어서 활성화 시키려는것
            if (!obj.gameObject.activeSelf)
            {
                // 현재 비활성화 된 오브젝트를 찾아서 활성화하여 반환
                var tObj = obj.gameObject;
                // The same value sets both y and z, so z tracks y for this spot.
                tObj.transform.positionXYZ(x, yz, yz);
                tObj.SetActive(true);
                // 메서드 실행을 종료하고 호출부로 리턴한다.
                return;
            }
        }
        // 여기까지 왔다면 풀에 남는 오브젝트가 없을 때

        // 풀에 더 추가할 수 있을 때
        if (pooledObjectList.Count < maxCount)
        {
            // 새로운 프리팹을 생성한다.
            GameObject newObj = Instantiate(prefab) as GameObject;
            TapEnemy newEnemy = newObj.GetComponent<TapEnemy>();
            // Reusing an inactive entry keeps its earlier parent, scale and tag; only a newly made
            // one gets this pool as parent and a scale of 1.
            newObj.transform.parent = this.transform;

            newObj.transform.setScaleXY(1f);
            newObj.transform.positionXYZ(x, yz, yz);
            newObj.SetActive(true);

            // 생성한 오브젝트를 풀 리스트에 저장한다.
            pooledObjectList.Add(newEnemy);
        }
    }


    /// <summary>
    /// 플랫폼의 적 소환 생성 메서드
    /// </summary>
    public void GetInstance(int type, string tag, float x, float yz)
    {
        // 리스트 내의 null 요소를 모두 삭제한다.
        pooledObjectList.RemoveAll(obj => obj == null);

        // 풀에 더 추가할 수 있을 때
        if (pooledObjectList.Count < maxCount)
        {
            // 새로운 프리팹을 생성한다.
            GameObject newObj = Instantiate(prefab) as GameObject;
            // This overload never reuses inactive entries; once maxCount entries exist it spawns
            // nothing, even if all are hidden.
            TapEnemy newEnemy = newObj.GetComponent<TapEnemy>();
            newObj.transform.parent = this.transform;
            // The tag is set only on new objects, so later reuse through the other overload keeps
            // it.
            newObj.tag = tag;       
            newObj.transform.setScaleXY(1f);
            newObj.transform.positionXYZ(x, yz, yz);
            newObj.SetActive(true);

            // 생성한 오브젝트를 풀 리스트에 저장한다.
            pooledObjectList.Add(newEnemy);
        }
    }
}
