/*
 * Bullet variant that, after hormingDelay seconds, detaches from its parent and uses iTween to
 * turn over hormingTime seconds toward the nearest enemy or the player. Forward motion still comes
 * from Bullet.Update, so the turn bends its path. Each enable stops any iTween and the wait left
 * from an earlier pooled use before starting a new wait.
 */
using System.Collections;
using UnityEngine;

public class HormingBullet : Bullet
{
    [SerializeField]
    private bool targetEnemy;

    [SerializeField]
    private float hormingDelay;

    [SerializeField]
    private float hormingTime;

    [SerializeField]
    private iTween.EaseType easeType;

    public override void OnEnable()
    {
        base.OnEnable();

        iTween.Stop(gameObject);
        StopCoroutine("Wait");

        // With a zero or negative delay no wait starts, so the bullet neither detaches nor turns.
        if (hormingDelay > 0.0f)
        {
            StartCoroutine(Wait(hormingDelay));
        }
    }

    private IEnumerator Wait(float delay)
    {
        // One frame passes before the delay begins.
        yield return null;

        if (delay > 0.0f)
        {
            yield return new WaitForSeconds(delay);
            //親をなくす
            transform.SetParent(null);
        }

        HormingStart();
    }

    private void HormingStart()
    {
        Transform target = TargetGet();

        if (target != null)
        {
            // The position is read once, so the turn aims at where the target was, not where it
            // moves.
            Vector3 targetPos = target.position;

            iTween.LookTo(gameObject, targetPos, hormingTime);
        }
    }

    //ターゲットの取得
    private Transform TargetGet()
    {
        Transform tmp = null;

        //ターゲットが敵だった場合
        if (targetEnemy)
        {
            //一番近い敵を取得
            EnemyManager target = EnemyDictionary.instance.MostNearEnemyGet(transform);

            if (target != null)
            {
                // No enemy found leaves tmp null, and HormingStart then skips the turn.
                tmp = target.transform;
            }
        }
        else
        {
            tmp = MyGameManager.gameManager.playerManager.transform;
        }

        return tmp;
    }
}
