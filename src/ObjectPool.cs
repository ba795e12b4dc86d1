/*
 * Reuses GameObjects per prefab. GetGameObject returns an inactive instance made from the same
 * prefab, moved, rotated and activated; if none is inactive, it instantiates a new one under the
 * pool. ReleaseGameObject only deactivates, which is what marks an instance free again. The
 * instance property finds a pool in the scene, or creates one on first use.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour {

    static ObjectPool _instance;
    Dictionary<int, List<GameObject>> pooledGameObjects = new Dictionary<int, List<GameObject>>();

    public static ObjectPool instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<ObjectPool>();
                if (_instance == null)
                {
                    GameObject singletonObject = new GameObject("ObjectPool");
                    _instance = singletonObject.AddComponent<ObjectPool>();
                }
            }
            return _instance;
        }
    }

    public GameObject GetGameObject(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        // The list is keyed by the prefab's instance ID, so each prefab asset gets its own list.
        int objectId = prefab.GetInstanceID();

        if (!pooledGameObjects.ContainsKey(objectId))
        {
            pooledGameObjects.Add(objectId, new List<GameObject>());
        }

        List<GameObject> _pooledGameObjects = pooledGameObjects[objectId];

        GameObject pooledGameObject = null;

        for (int i = 0; i < _pooledGameObjects.Count; ++i)
        {
            pooledGameObject = _pooledGameObjects[i];
            // activeInHierarchy also reads false when any parent is inactive, so the first
            // instance not shown in the hierarchy is taken.
            if (!pooledGameObject.activeInHierarchy)
            {
                pooledGameObject.transform.position = position;
                pooledGameObject.transform.rotation = rotation;
                pooledGameObject.SetActive(true);
                return pooledGameObject;
            }
        }

        pooledGameObject = (GameObject)Instantiate(prefab, position, rotation);
        pooledGameObject.transform.parent = transform;
        _pooledGameObjects.Add(pooledGameObject);
        return pooledGameObject;
    }


    public void ReleaseGameObject(GameObject go)
    {
        go.SetActive(false);
    }
}
