/*
 * Drives one enemy soldier that holds a position and either crouches in cover or turns toward the
 * player and fires, and, for terrorist and boss types, runs between waypoints. Start sets clip
 * wrap modes and schedules InitialMove, which starts a repeating changePosition timer.
 * changePosition advances currentPoint and clears nextPointReached, and Update reads both each
 * frame to choose between running to the point and holding it. Timed Invoke calls flip takeCover
 * and re-arm the fire flag, so the pieces talk through shared fields rather than calling each
 * other directly.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Needs an Animation on this object and another on model, plus a Rigidbody and an
/// ActivationCodeHitDown. BulletFireScript is optional and only controls whether Attack shoots.
/// </summary>
public class MarineTroopHitDownToRun : MonoBehaviour
{
    public Transform player;
    public AnimationClip ReloadAnim;
    public AnimationClip moveAnim;
    public AnimationClip attackAnim;
    public AnimationClip idleAnim;
    public bool attack;
    public Transform model;
    private Transform _me;
    private float tempspeed;
    private bool isZombieHit = false;
    private bool isZombieRun;
    /// <summary>
    /// Static, so one value is shared by every instance of this class; nothing in this class
    /// changes it.
    /// </summary>
    public static bool isZombieHitPlayer;
    public bool isDrawBloodTexture = false;
    public static bool isEnemyHitDown = false;
    private bool isEnemyReloadComplete;
    private float time;
    private float alpha;
    private bool takeCover;
    public GameObject flame;
    public Transform flamePos;
    public AnimationClip takeCoverAnim;

    public GameObject PlayerForHealth;
    /// <summary>
    /// Fire gate: Attack clears it after a shot and fireAgain sets it back fireRate seconds later.
    /// </summary>
    private bool fire = true;
    /// <summary>
    /// Seconds between shots; with 1, Attack fires at most once per second however often Update
    /// calls it.
    /// </summary>
    public float fireRate = 1f;
    public int zombieActivationDistance = 30;
    private float localSpeed = 5f;
    private float damage = 0.5f;
    /// <summary>
    /// Static and shared by all enemies of this class rather than held per instance; this class
    /// only declares it.
    /// </summary>
    public static float playerHealth = 1000f;
    public bool coverBehavior;
    private bool attackStarted;

    public Transform[] terroristPoints;
    public Transform[] bossPoints;
    public AnimationClip runAnimation;
    public Enemies enemyType;
    public Axis bulletAxis;
    private bool moveNextPoint;
    /// <summary>
    /// True while the enemy holds position; changePosition clears it to start a run and Update sets
    /// it once within 1 unit of the target point.
    /// </summary>
    private bool nextPointReached;
    /// <summary>
    /// forward and reverse give the walking direction through the point array; both are false until
    /// InitialMove, and after that at most one is true.
    /// </summary>
    private bool forward;
    private bool reverse;
    /// <summary>
    /// Index into terroristPoints or bossPoints, kept in range by the bounce in changePosition.
    /// </summary>
    private int currentPoint;
    private float bossTime;
    
    public void instantiateEnemyFunction()
    {
    }

    void Start()
    {
        // Keeps the starting localSpeed, since Update overwrites localSpeed with 0.
        tempspeed = localSpeed;
        // Starts as reached so the enemy fights in place until InitialMove sends it off.
        nextPointReached = true;

        if (!_me)
        {
            _me = gameObject.transform;
        }


        // Each clip must exist on model's Animation; indexing a missing name yields null and the
        // wrap mode assignment throws.
        model.GetComponent<Animation>()[moveAnim.name].wrapMode = WrapMode.Loop;
        model.GetComponent<Animation>().Stop(attackAnim.name);
        model.GetComponent<Animation>()[attackAnim.name].wrapMode = WrapMode.Once;
        model.GetComponent<Animation>()[idleAnim.name].wrapMode = WrapMode.Once;
        // Set on this object's Animation, the one Attack plays and pauseAnimation and
        // resumeAnimation adjust, not the model's.
        GetComponent<Animation>()[attackAnim.name].speed = 2.0f;
        // Throws if this object has no ActivationCodeHitDown.
        gameObject.GetComponent<ActivationCodeHitDown>().enabled = false;
        forward = false;
        reverse = false;
        nextPointReached = true;

        takeCover = false;

        // Invoke finds the method by its name string, so renaming InitialMove breaks this call
        // without a compile error.
        Invoke("InitialMove", 5);

        bossTime = Time.time;
    }

    void InitialMove()
    {
        // The first changePosition runs 10 s after this, 15 s after Start, then every 7 s; until
        // then the enemy runs to point 0 and holds there.
        currentPoint = 0;
        nextPointReached = false;
        InvokeRepeating("changePosition", 10, 7f);
        forward = true;
    }

    /// <summary>
    /// Steps currentPoint back and forth through the enemy's own waypoints (bossPoints for a boss,
    /// else terroristPoints). With 3 points the order is
    /// 0,1,2,1,0,1,2… because hitting the end drops the index back to 2 and the reverse block
    /// lowers it again in the same call. With 2 points the order is 0,1,0,1…
    /// </summary>
    void changePosition()
    {
        Transform[] points = enemyType == Enemies.boss ? bossPoints : terroristPoints;
        if (forward && currentPoint < points.Length)
        {
            if (points.Length != 1)
            {
                currentPoint++;
            }
            if (currentPoint == points.Length)
            {
                currentPoint--;
                forward = false;
                reverse = true;
            }
        }
        if (reverse && currentPoint >= 0)
        {
            currentPoint--;
            if (currentPoint < 0)
            {
                currentPoint += 2;
                forward = true;
                reverse = false;
            }
        }

        // With fewer than two points there is nowhere to run, so each tick flips between cover and
        // firing instead.
        if (points.Length == 1 || points.Length == 0)
        {
            takeCover = !takeCover;
        }
        else
        {
            nextPointReached = false;
        }
    }

    void Spark()
    {
        // The flame clone lives 0.09 s, one brief flash per shot.
        var spawnedFlameForPlay = Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);
        Destroy(spawnedFlameForPlay, 0.09f);
    }

    void pauseAnimation()
    {
        // Speed 0 freezes both clips where they are; Update calls resumeAnimation first every
        // frame, so a pause lasts only until this enemy's next Update.
        GetComponent<Animation>()[attackAnim.name].speed = 0;
        GetComponent<Animation>()[takeCoverAnim.name].speed = 0;
    }

    void resumeAnimation()
    {
        // Only the attack clip is checked; a zero there is taken to mean both were paused, and
        // they are restored to 2 and 1.
        if (GetComponent<Animation>()[attackAnim.name].speed == 0)
        {
            GetComponent<Animation>()[attackAnim.name].speed = 2;
            GetComponent<Animation>()[takeCoverAnim.name].speed = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        resumeAnimation();
        switch (enemyType)
        {
            case Enemies.mafia:
                // Mafia enemies never walk; with cover behaviour they alternate between cover and
                // shooting through the 3 s takeCoverFalse and takeCoverTrue timers.
                if (coverBehavior)
                {
                    if (takeCover)
                    {
                        takeCoverAnimation();
                        localSpeed = 0;
                        // Position and rotation are frozen while holding; these constraints are
                        // set again every frame and this class never clears them.
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition |
                                                                RigidbodyConstraints.FreezeRotationX |
                                                                RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                        Invoke("takeCoverFalse", 3f);
                    }
                    else
                    {
                        localSpeed = 0;
                        Attack();
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition |
                                                                RigidbodyConstraints.FreezeRotationX |
                                                                RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                        Invoke("takeCoverTrue", 3);
                    }
                
                }
                else
                {
                    localSpeed = 0;
                    Attack();
                    GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition |
                                                            RigidbodyConstraints.FreezeRotationX |
                                                            RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                }
            
                break;
            case Enemies.terrorist:
                // The Length check short-circuits before indexing, so an empty array counts as
                // already arrived instead of throwing.
                if (terroristPoints.Length == 0 || Vector3.Distance(transform.position, terroristPoints[currentPoint].position) <= 1)
                {
                    nextPointReached = true;
                }

                if (nextPointReached)
                {
                    localSpeed = 0;
                    if (coverBehavior)
                    {
                        if (takeCover)
                        {
                            takeCoverAnimation();
                            localSpeed = 0;
                            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition |
                                                                    RigidbodyConstraints.FreezeRotationX |
                                                                    RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                            // Random.Range with a float argument returns a float, so cover lasts a
                            // random 2 to 4 s, not a whole number.
                            Invoke("takeCoverFalse", Random.Range(2f, 4));
                        }
                        else
                        {
                            // Unlike mafia and boss, this branch schedules no takeCoverTrue; a
                            // terrorist goes back to cover only after its next run, or when
                            // changePosition toggles it with fewer than two points.
                            localSpeed = 0;
                            Attack();
                            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition |
                                                                    RigidbodyConstraints.FreezeRotationX |
                                                                    RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

                        }
                
                    }
                    else
                    {
                        localSpeed = 0;
                        Attack();
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition |
                                                                RigidbodyConstraints.FreezeRotationX |
                                                                RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                    }
                }
                else
                {
                    // Facing the point and then translating along local forward moves straight at
                    // it at 10 units per second; at 60 fps that is about 0.17 units a frame, well
                    // inside the 1 unit arrival radius.
                    transform.forward = terroristPoints[currentPoint].position - transform.position;
                    transform.Translate(Vector3.forward * 10f * Time.deltaTime);
                    GetComponent<Animation>().CrossFade(runAnimation.name, 0.3f, PlayMode.StopAll);
                    // Setting takeCover while running makes the terrorist start in cover when it
                    // arrives.
                    takeCoverTrue();

                }
            
            
                break;
            case Enemies.boss:
                // The index comes from changePosition, which steps through bossPoints for a boss.
                if (bossPoints.Length == 0 || Vector3.Distance(transform.position, bossPoints[currentPoint].position) <= 1)
                {
                    nextPointReached = true;
                }
                if (nextPointReached)
                {
                    localSpeed = 0;
                    if (coverBehavior)
                    {
                        if (takeCover)
                        {
                            takeCoverAnimation();
                            localSpeed = 0;
                            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition |
                                                                    RigidbodyConstraints.FreezeRotationX |
                                                                    RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                            Invoke("takeCoverFalse", 3f);
                        }
                        else
                        {
                            localSpeed = 0;
                            Attack();
                            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition |
                                                                    RigidbodyConstraints.FreezeRotationX |
                                                                    RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                            Invoke("takeCoverTrue", 3);
                        }
                
                    }
                    else
                    {
                        localSpeed = 0;
                        Attack();
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition |
                                                                RigidbodyConstraints.FreezeRotationX |
                                                                RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                    }
                }
                else
                {
                    // Bosses run at 30 units per second, about 0.5 units a frame at 60 fps, still
                    // below the 1 unit radius, and unlike terrorists leave takeCover unchanged
                    // while running.
                    transform.forward = bossPoints[currentPoint].position - transform.position;
                    transform.Translate(Vector3.forward * 30f * Time.deltaTime);
                    GetComponent<Animation>().CrossFade(runAnimation.name, 0.3f, PlayMode.StopAll);

                }
            
                break;
            default:
                break;
        }

    }

    void moveToNextPoint()
    {
        moveNextPoint = false;
    }

    void takeCoverAnimation()
    {
        // PlayMode.StopAll stops any other clip on the model's Animation before the cover clip
        // plays.
        model.GetComponent<Animation>().Play(takeCoverAnim.name, PlayMode.StopAll);

        // LookAt turns fully toward the player, pitch included, unlike Attack, which keeps only
        // the yaw.
        transform.LookAt(player.position);
    }

    void takeCoverTrue()
    {
        takeCover = true;
    }

    void takeCoverFalse()
    {
        takeCover = false;
    }

    void Attack()
    {
        // Slerp with t = 9 × deltaTime closes a fixed share of the remaining angle each frame,
        // about 15% at 60 fps, so the turn slows as it nears the player.
        _me.rotation = Quaternion.Slerp(_me.rotation, Quaternion.LookRotation(player.position - _me.position), Time.deltaTime * 9f);
        // Zeroing x and z keeps the body upright when the player stands higher or lower.
        _me.eulerAngles = new Vector3(0, _me.eulerAngles.y, 0);

        // Without a BulletFireScript the enemy only turns toward the player and never shoots.
        if (gameObject.GetComponent<BulletFireScript>() != null)
        {
            if (fire)
            {
                GetComponent<Animation>().Play(attackAnim.name);
                

                Spark();
                gameObject.GetComponent<BulletFireScript>().BulletFire();
                fire = false;
                // fire stays false until fireAgain runs, so calling Attack every frame still gives
                // one shot per fireRate seconds.
                Invoke("fireAgain", fireRate);
            }
        }
    }

    void fireAgain()
    {
        fire = true;
    }

    IEnumerator AttackAnimation()
    {
        // Delays the attack clip by 0.6 s and spawns the flame 0.09 s into it. It then waits the
        // clip's full length on this object's Animation, so the coroutine ends with the clip.
        yield return new WaitForSeconds(0.6f);
        GetComponent<Animation>().CrossFade(attackAnim.name);
        Invoke("Spark", 0.09f);
        yield return new WaitForSeconds(GetComponent<Animation>()[attackAnim.name].length);
    }

    public enum Axis
    {
        X,
        Y,
        Z,
    }

    /// <summary>
    /// Selects the branch in Update and, for boss, the bossPoints array in changePosition.
    /// </summary>
    public enum Enemies
    {
        mafia,
        terrorist,
        boss,
    }
}
