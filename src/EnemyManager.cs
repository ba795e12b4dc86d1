/*
 * Base enemy that joins EnemyDictionary on Start and leaves it when disabled or destroyed, doing
 * nothing when no dictionary exists.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public virtual void Start()
    {
        if(EnemyDictionary.instance)
           EnemyDictionary.instance.EnemyEntry(this);

    }
    void OnDisable()
    {
        if (EnemyDictionary.instance)
            EnemyDictionary.instance.EnemyRemove(this);
    }

    /// <summary>
    /// Removing an enemy that is already gone just returns false.
    /// </summary>
    void OnDestroy()
    {
        if (EnemyDictionary.instance)
            EnemyDictionary.instance.EnemyRemove(this);
    }

}
