/*
 * Drives a boss enemy that turns its head toward the player's head angle and fires pooled shots on
 * a timer. Start registers the boss through the base class, then runs two endless coroutines that
 * share the state field. AttackAI sets Attack while the attack animation plays and Idel afterward,
 * and RotateAI only refreshes toHeadLerpZ while Idel. Update eases the head's Z rotation toward
 * toHeadLerpZ every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossManager : EnemyManager
{
    public float toHeadLerpZ;
    [SerializeField] Transform playerHeadTransform;
    [SerializeField] Transform bossHeadTransform;
    [SerializeField] Animator animator;
    [SerializeField] GameObject normalShotPrefab;
    [SerializeField] Transform attackPoint;
    PlayerManager playerManager;
    [SerializeField] float rotateIntarval;
    [SerializeField] float attackIntarval;

    State state;
    enum State
    {
        Idel,
        Attack
    }

    public override void Start()
    {
        base.Start();

        //ターゲットのプレイヤーマネージャーを記録
        playerManager = MyGameManager.gameManager.playerManager;

        StartCoroutine(RotateAI());
        StartCoroutine(AttackAI());
    }

    void Update()
    {
        float currentAngleZ = bossHeadTransform.rotation.eulerAngles.z;
        // With t = deltaTime, each frame covers a small fraction of the remaining gap, taking the
        // short way across 0/360; at 60 fps, going from 350 to 10 moves about 0.33 degrees through
        // 0, not back through 180.
        float nextAngleZ = Mathf.LerpAngle(currentAngleZ, toHeadLerpZ, Time.deltaTime );
        bossHeadTransform.transform.eulerAngles = new Vector3(0, 0, nextAngleZ);
    }

    IEnumerator RotateAI()
    {
        while(true)
        {
            if(state == State.Idel)
            {
                toHeadLerpZ = playerHeadTransform.transform.eulerAngles.z;
                // The target is sampled only once per rotateIntarval, so the head trails the
                // player between samples.
                yield return new WaitForSeconds(rotateIntarval);
            }
            else
            {
                // While attacking, the target angle stays frozen, and this checks the state again
                // every frame so sampling resumes as soon as the attack ends.
                yield return null;
            }
        }
    }
    IEnumerator AttackAI()
    {
        while (true)
        {
            yield return new WaitForSeconds(attackIntarval);

            animator.Play("Base Layer.Attack1");
            state = State.Attack;
            // The shot spawns 0.2 seconds after the animation starts, at wherever attackPoint is
            // at that moment.
            yield return new WaitForSeconds(0.2f);
            ObjectPool.instance.GetGameObject(normalShotPrefab, attackPoint.position, Quaternion.identity);

            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            // Holds the Attack state until layer 0 leaves Attack1, so the next attackIntarval wait
            // starts only after the animation ends.
            while (stateInfo.IsName("Base Layer.Attack1"))
            {
                yield return null;
                stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            }
            state = State.Idel;
        }
        
    }

}
