/*
 * Returns its GameObject to ObjectPool destroyTime seconds after each enable.
 */
using UnityEngine;

public class DestroyObjecter : MonoBehaviour {

    [SerializeField]
    private float destroyTime;

    void OnEnable()
    {
        // Cancels any pending release first, so a pooled object enabled again never carries two
        // timers.
        CancelInvoke("destroy");

        Invoke("destroy", destroyTime);
    }

    void destroy()
    {
        ObjectPool.instance.ReleaseGameObject(gameObject);
    }
}
