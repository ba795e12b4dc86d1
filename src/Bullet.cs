/*
 * Pooled projectile that waits moveDelay seconds pinned to its parent's origin and then flies
 * forward at speed units per second. It returns itself to the ObjectPool on a destroyTime timer,
 * on entering a Wall-tagged collider, or on entering targetTag, where it also takes a burst effect
 * from the pool.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField]
    private GameObject barstEffect;
    [SerializeField]
    private new Rigidbody rigidbody;

    [SerializeField]
    private float moveDelay;
    private float time;

    [SerializeField]
    private int speed = 10;

    [SerializeField]
    private float destroyTime = 5f;

    //反応するタグ
    [SerializeField]
    private string targetTag;

    public virtual void OnEnable()
    {
        // Cancelling first stops a timer left over from an earlier pooled use from releasing this
        // use early.
        CancelInvoke("Release");
        Invoke("Release", destroyTime);
        time = 0.0f;
    }

    private void Update()
    {
        //移動
        time += Time.deltaTime;

        //移動ディレイが経過したら移動
        if (time > moveDelay)
        {
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
        }
        else
        {
            // During the delay the bullet is held at its parent's local origin, so it follows the
            // parent.
            transform.localPosition = Vector3.zero;
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Wall")
        {
            Release();
        }
        else if (collider.tag == targetTag)
        {
            ObjectPool.instance.GetGameObject(barstEffect, transform.position, Quaternion.identity);
            Release();
        }
    }

    private void Release()
    {
        ObjectPool.instance.ReleaseGameObject(gameObject);
    }
}
