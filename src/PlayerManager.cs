/*
 * Drives the player ball. Each physics step pushes a head rigidbody forward along z, while
 * steering turns the head about z and tilts the ball model. Trigger and collision tags lead to
 * crash, fall, boost, narrowing, coin, mist and goal handling. Timed effects run in coroutines
 * started by name, so a repeat hit restarts them. A crash or fall sets dead, slows the head to a
 * stop and then reports game over to MyGameManager; the goal trigger starts its goal effect
 * instead.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour {

    /// <summary>
    /// Set by MyGameManager.MoveStart; until then FixedUpdate leaves the head's velocity alone.
    /// </summary>
    public bool moveStart;

    public Rigidbody headRigidbody;
    public Rigidbody playerRigidbody;

    [SerializeField]
    private Transform playerHeadTransform;
    [SerializeField]
    private float speed;
    [SerializeField]
    private float rotateScale;
    [SerializeField]
    private float gravityScale;
    [SerializeField]
    private Transform playerBallTrans;
    [SerializeField]
    private GameObject deathEffect;
    [SerializeField]
    private MeshRenderer ballMesh;
    [SerializeField]
    private Material[] ballColorMaterials;
    [SerializeField]
    private ParticleSystem jetParticle;
    [SerializeField]
    private ParticleSystem coinGetParticle;
    [SerializeField]
    private GameObject playerBallObje;

    public BulletInfo[] bulletInfo;

    /// <summary>
    /// When true, the ball passes through walls and enemies and ignores falls, narrowing, coins,
    /// mist and the goal. Only the two boost tags still act on it.
    /// </summary>
    public bool shadowMode;

    float defaultSpeed;

    Quaternion toRotate;

    bool dead;

    float deadTime;

    float nowAngleScale;
    float toAngleScale;

    /// <summary>
    /// Called with each steering direction. Tutorial handlers subscribe here and remove themselves
    /// once their input arrives.
    /// </summary>
    Action<float> rotateAction;

    bool tutorialItemFalg;//ちょこっとコントロール中フラグ
    [SerializeField]
    private TutorialItems tutorialItams;

    /// <summary>
    /// Target z angle for the head. It adds up over every steering step without wrapping; LerpAngle
    /// in Update handles the 360-degree wrap.
    /// </summary>
    float tubeHeadLerpZ;

    void Start()
    {
        // Captured before any boost changes speed. A boost that runs to its end restores this value.
        defaultSpeed = speed;

        ColorUpDate();

        if(bulletInfo.Length > 0)
        {
            for(int i =0; i< bulletInfo.Length;++i)
            {
                if (bulletInfo[i].bulletCreate)
                {
                    StartCoroutine(BulletCreate(bulletInfo[i]));
                }
            }
        }
    }

    void FixedUpdate()
    {
        if (!moveStart) return;

        if (!dead)
        {
            headRigidbody.velocity = new Vector3(0, 0, speed);
        }
        else
        {
            // By now DeathSlowMotion has cut speed to a tenth, and deadTime climbs 0.01 per
            // physics step. Forward velocity therefore falls linearly to zero after 100 steps, and
            // stays there because Mathf.Lerp clamps its factor.
            headRigidbody.velocity = new Vector3(0,0, Mathf.Lerp(speed, 0, deadTime));

            deadTime += 0.01f;
        }
    }

    void Update()
    {
        float nowZ = playerHeadTransform.rotation.eulerAngles.z;

        // Each frame closes a deltaTime fraction of the remaining angle, so the turn eases out
        // instead of using a fixed turn rate.
        float changeZ = Mathf.LerpAngle(nowZ, tubeHeadLerpZ, Time.deltaTime);

        playerHeadTransform.transform.eulerAngles = new Vector3(0, 0, changeZ);

        nowAngleScale = Mathf.LerpAngle(nowAngleScale, toAngleScale, Time.deltaTime);

        // Tilt is nowAngleScale times rotateScale times 2 on z, plus a fixed 3 degrees on x. With
        // rotateScale 5 and a held right turn, the ball leans 10 degrees.
        playerBallObje.transform.localRotation = Quaternion.Euler(new Vector3(3, 0, nowAngleScale * rotateScale * 2));
    }

    public void ColorUpDate()
    {
        ballMesh.material = ballColorMaterials[MainManager.mainManager.nowSelectPlayerColor];
    }

    public void RotateTubeHead(float direction)
    {
        if (dead) return;

        tubeHeadLerpZ += direction * rotateScale;

        // The raw direction becomes the tilt target; RotateEnd resets it to 0 so the ball levels
        // out.
        toAngleScale = direction;

        if(rotateAction!=null) rotateAction(direction);
    }

    public void RotateEnd()
    {
        toAngleScale = 0;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (dead) return;

        if (collision.collider.tag == "Wall")
        {
            if (shadowMode)
            {
                return;
            }

            if (!MyGameManager.gameManager.debugManager.muteki)
            {
                Death();

                // Freezing the ball body keeps physics from moving the wreck while the head slows.
                playerRigidbody.isKinematic = true;

                StartCoroutine(GameOverWaiting());
            }
        }
    }

    IEnumerator BulletCreate(BulletInfo bulletInfo)
    {
        while (!dead)
        {
            yield return new WaitForSeconds(bulletInfo.bulletInterval);

            for (int i = 0; i < bulletInfo.bulletCreatePosi.Length; ++i)
            {
                bulletInfo.bulletCreatePosi[i].Emit(3);

                // Bullets come from ObjectPool and take the player's rotation, not the spawn
                // point's.
                GameObject bullet = ObjectPool.instance.GetGameObject(bulletInfo.bulletPrefab, bulletInfo.bulletCreatePosi[i].transform.position, this.transform.rotation);
  

                if (bulletInfo.setParent)
                {
                    bullet.transform.SetParent(bulletInfo.bulletCreatePosi[i].transform);
                    bullet.transform.localPosition = Vector3.zero;
                }
            }
        }        
    }
     
    void OnTriggerEnter(Collider collider)
    {
        if (dead) { return; }

        if (collider.tag == "Wall" || collider.tag == "Enemy")
        {
         
            if (MyGameManager.gameManager.debugManager.muteki) return;

            if (shadowMode)
            {
                return;
            }

            Death();

            StartCoroutine(GameOverWaiting());
        }
        
        else if (collider.tag == "Fall")
        {
            if (MyGameManager.gameManager.debugManager.muteki)
            {
                return;
            }

            if (shadowMode)
            {
                return;
            }

            // StopCoroutine with a string stops only coroutines started by name, which is why Fall
            // is started by name. A second fall trigger restarts the one-second window.
            StopCoroutine("Fall");
            StartCoroutine("Fall");
        }
        else if (collider.tag == "Boost")
        {
            // Both boosts scale defaultSpeed, not the current speed, so 1.5 gives 150% and 0.5
            // gives 50% of the base speed, however often they are hit.
            BoostStart(1.5f);
        }

        else if (collider.tag=="DecelerationBoost")
        {
            BoostStart(0.5f);
        }
        else if (collider.tag == "Narrow")
        {
            if (shadowMode)
            {
                return;
            }

            NarrowStart();

        }
        else if(collider.tag == "Coin")
        {
            if (shadowMode)
            {
                return;
            }

            GetCoin();

            Destroy(collider.gameObject);

            SoundManager.soundManager.SEPlay((int)SE_TYPE.coin);
        }
        else if(collider.tag == "UpperMist")
        {
            if (shadowMode)
            {
                return;
            }

            UpperMistStart();
        }
        else if(collider.tag== "Goal")
        {
            if (shadowMode)
            {
                return;
            }

           Debug.Log("player " + transform.position);

            GoalIn();
        }
    }

    void BoostStart(float speedUpRate)
    {
        StopCoroutine("Boost");

        StartCoroutine("Boost", speedUpRate);
    }

    IEnumerator Boost(float speedUpRate)
    {
        float time = 0;

        float timeMax = 1f;

        float boostSpeed = defaultSpeed * speedUpRate;

        if (speedUpRate > 1)
        {
            // The jet size marks the kind of boost: 1.3 for a speed-up, 0.7 for a slow-down, and 1
            // again when it ends.
            jetParticle.startSize = 1.3f;

        }
        else
        {
            jetParticle.startSize = 0.7f;
        }


        while (true)
        {
            if (time > timeMax)
            {
                break;
            }

            time += Time.deltaTime;

            // The factor time/timeMax grows each frame, so speed reaches boostSpeed by the end of
            // the one-second window. Once time passes one second, speed snaps back to
            // defaultSpeed.
            speed = Mathf.Lerp(speed, boostSpeed, time / timeMax);

            yield return null;
        }

        jetParticle.startSize = 1;

        speed = defaultSpeed;
    }

    void NarrowStart()
    {
        StopCoroutine("Narrowing");

        StartCoroutine("Narrowing",80);
    }

    /// <summary>
    /// Sets stageManager.aheadValue for 12 seconds, then restores aheadValueDefalut. NarrowStart
    /// restarts this timer on each hit.
    /// </summary>
    IEnumerator Narrowing(int setAheadValue)
    {
        float timeMax = 12;

        MyGameManager.gameManager.stageManager.aheadValue = setAheadValue;

        yield return new WaitForSeconds(timeMax);

        MyGameManager.gameManager.stageManager.aheadValue = MyGameManager.gameManager.stageManager.aheadValueDefalut;
    }

    void GetCoin()
    {
        coinGetParticle.Emit(5);

        MyGameManager.gameManager.stageManager.CoinPlus(1);
    }

    void UpperMistStart()
    {
        StopCoroutine("UpperMisting");
        StartCoroutine("UpperMisting");
    }

    IEnumerator UpperMisting()
    {
        float time = 0;
        float timeMax = 6;

        Image mistImage = MyGameManager.gameManager.layoutManager.upperMistImage;

        mistImage.color = new Color(1,1,1,1);

        Color from = mistImage.color;

        Color to = new Color(1, 1, 1, 0);

        while (true)
        {
            time += Time.deltaTime;

            // The factor time/6 - (6 - time) stays below 0 until about 5.14 s, and Color.Lerp
            // clamps it. The mist therefore stays opaque until then and fades over the last 0.86
            // s; at 5.5 s the factor is about 0.42.
            if (time > timeMax / 2)
            {
                mistImage.color = Color.Lerp(from, to, (time / timeMax) - (timeMax - time));
            }

            if (time > timeMax)
            {
                break;
            }

            yield return null;
        }

        mistImage.color = to;
    }

    /// <summary>
    /// Every 0.2 s this sets the ball body's velocity to the vector from the head to the ball,
    /// pushing the ball further from the head while the head keeps moving. It stops after about one
    /// second, or as soon as the gap exceeds 7 units. In the second case, a player not yet dead
    /// dies, and game over follows 0.3 s later.
    /// </summary>
    IEnumerator Fall()
    {
        float time = 0;

        playerRigidbody.isKinematic = false;

        while (true)
        {
            playerRigidbody.velocity = transform.position - playerHeadTransform.position;

            headRigidbody.velocity = new Vector3(0, 0, speed);

            yield return new WaitForSeconds(0.2f);

            time += 0.2f;

            if (time > 1)
            {
                break;
            }

            if (Vector3.Distance(transform.position, playerHeadTransform.position) > 7)
            {
                if (!dead)
                {
                    Death();

                    yield return new WaitForSeconds(0.3f);

                    GameOverStart();
                }

                break;
            }
        }
    }

    /// <summary>
    /// Setting dead stops steering, bullet spawning and further collision handling; a running boost stops too.
    /// </summary>
    void Death()
    {
        Instantiate(deathEffect,transform.position,Quaternion.identity);

        playerBallObje.SetActive(false);

        SoundManager.soundManager.SEPlay((int)SE_TYPE.crush);

        dead = true;

        StopCoroutine("Boost");

        StartCoroutine(DeathSlowMotion());
    }

    IEnumerator DeathSlowMotion()
    {
        // Applied once; the FixedUpdate lerp then carries this reduced speed down to zero.
        speed /= 10;

        yield return null;
    }

    /// <summary>
    /// Waits for the head's forward velocity to reach zero, then two more frames, before calling
    /// GameOverStart. The loop keeps running after that, and the repeated GameOver calls stop at
    /// the resulted check in MyGameManager.Result.
    /// </summary>
    IEnumerator GameOverWaiting()
    {
        while (true)
        {
            if (headRigidbody.velocity.z <= 0)
            {
                yield return null;

                yield return null;

                GameOverStart();
            }

            yield return null;
        }
    }

    void GameOverStart()
    {
        playerRigidbody.isKinematic = true;
        headRigidbody.isKinematic = true;

        MyGameManager.gameManager.GameOver();
    }

    void GoalIn()
    {
        MyGameManager.gameManager.GoalEffectStart();
    }

    /// <summary>
    /// Walks through three steps. When the ball's z reaches a step's entry in itemPosi, it shows
    /// that step's item, sets timeScale to 0 and adds a handler to rotateAction, then waits for the
    /// handler to clear tutorialItemFalg. The wait uses yield return null because frame yields
    /// still run at timeScale 0. Step 0 needs a right turn, step 1 a left turn and step 2 any turn.
    /// </summary>
    IEnumerator Tutorial()
    {
        if (!tutorialItams) { yield break; }

        float[] itemPosi = new float[3];

        int nowTutorialCount = 0;

        while (true)
        {
            if (transform.position.z >= itemPosi[nowTutorialCount])
            {

                // If the player is dead when a threshold is reached, the sequence ends without
                // pausing time.
                if (dead)
                {
                    yield break;
                }
                tutorialItams.items[nowTutorialCount].SetActive(true);

                tutorialItemFalg = true;

                Time.timeScale = 0;

                if (nowTutorialCount == 0)
                {
                    rotateAction += RightTouch;
                }
                else if (nowTutorialCount == 1)
                {
                    rotateAction += LeftTouch;
                }
                else if (nowTutorialCount == 2)
                {
                    rotateAction += SomeTouch;
                }

                while (tutorialItemFalg)
                {
                    yield return null;
                }

                Time.timeScale = 1;

                tutorialItams.items[nowTutorialCount].SetActive(false);

                nowTutorialCount++;

                if (nowTutorialCount >= itemPosi.Length)
                {
                    yield break;
                }
                else
                {
                    yield return null;
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Each handler clears the flag and removes itself, so it reacts to one qualifying input only.
    /// </summary>
    void LeftTouch(float direction)
    {
        if (direction < 0)
        {
            tutorialItemFalg = false;

            rotateAction -= LeftTouch;
        }
    }

    void RightTouch(float direction)
    {
        if (direction > 0)
        {
            tutorialItemFalg = false;

            rotateAction -= RightTouch;
        }
    }

    void SomeTouch(float direction)
    {
        tutorialItemFalg = false;

        rotateAction -= SomeTouch;
    }
}

/// <summary>
/// The transforms of the particle systems in bulletCreatePosi serve as spawn points, and
/// bulletInterval is the wait in seconds between volleys.
/// </summary>
[System.Serializable]
public class BulletInfo
{
    public bool bulletCreate;
    public ParticleSystem[] bulletCreatePosi;
    public GameObject bulletPrefab;
    public float bulletInterval;
    public bool setParent;
}
