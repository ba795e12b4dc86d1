/*
 * Keeps a registry of live enemies that EnemyManager adds itself to and removes itself from, and
 * finds the nearest enemy near a given point. Awake sets the static instance so it exists before
 * enemies register in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyDictionary : MonoBehaviour
{
    public static EnemyDictionary instance;

    public List<EnemyManager> enemys = new List<EnemyManager>();


    void Awake()
    {
        instance = this;
    }
    void Start()
    {

    }

    public void EnemyEntry(EnemyManager target)
    {
        enemys.Add(target);
    }
    public void EnemyRemove(EnemyManager target)
    {
        enemys.Remove(target);
    }
    public EnemyManager MostNearEnemyGet( Transform centerPoint )
    {
        // Enemies 1000 units or farther away are never picked.
        float minDistance = 1000f;
        int minIndex = -1;

        for(int i = 0; i < enemys.Count; i++)
        {
            //プレイヤーを中心に-60度以内にいるかチェック
            float Zdistance;
            float distance;
            Zdistance =  centerPoint.transform.position.z - enemys[i].transform.position.z;
            // Only enemies 0 to 60 units ahead in +Z pass; with a center z of 10, an enemy at z 40
            // gives -30 and is kept, while one at z 5 gives 5 and is skipped.
            if (Zdistance > 0)
                continue;
            if (Zdistance < -60)
                continue;

            distance = Vector3.Distance(centerPoint.position, enemys[i].transform.position);
            if( minDistance > distance)
            {
                minDistance = distance;
                minIndex = i;
            }
        }
        // No enemy qualified, so callers receive null.
        if(minIndex == -1)
        {
            Debug.Log("ターゲットが一人もいない");
            return null;
        }
        return enemys[minIndex];
    }
    void Update()
    {
        
    }
}
