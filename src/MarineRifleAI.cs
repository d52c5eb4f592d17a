/*
 * Runs an enemy soldier that claims a random free point tagged "MarineRifleTargets", then moves
 * between points and shoots at the player. Start caches clips and references and claims the first
 * point. Update then branches on the "FirstFire" PlayerPrefs flag: while it is 0 the soldier walks
 * its route or idles, and once it changes the soldier attacks for each point's stay time before
 * running to the next point. Points are shared with other soldiers through
 * IntelligentTargetPoint.isOccupied, which is set when a point is claimed and cleared when it is
 * left. Only one bullet object exists at a time, and isBulletIns and isBulletAnimate pass it
 * between being spawned and being moved.
 */
using UnityEngine;
using System.Collections;

public class MarineRifleAI : MonoBehaviour {
    
    private AnimationClip fireStandingClip;
    private AnimationClip runClip;
	private AnimationClip dieOnBelt;
	private AnimationClip dieBackward;
	private AnimationClip dieKnockedForward;
	private AnimationClip dieKnockedBackward;
	private AnimationClip jumpClip;
    private AnimationClip idleClip;
    private AnimationClip lookingAroundClip;
    private AnimationClip casualWalkClip;
	private AnimationClip downForwardClip;
	private AnimationClip recoverDownForwardClip;
	private AnimationClip knockedBackwardClip;
	private AnimationClip downBackwardClip;
	private AnimationClip recoverKnockedBackwardClip;
	private AnimationClip climbingLadderUp;
	private AnimationClip climbingLadderDown;
	
	private GameObject player;
	private PlayerHealth playerHealth;

    /// <summary>
    /// Filled once in Start and indexed at random by SetTargetPoint. If it is empty,
    /// Random.Range(0, 0) returns 0 and the index throws.
    /// </summary>
    GameObject[] TargetPoints;
    public Transform currentTarget;
    public Transform nextTarget;
    public float runSpeed = 5.0f;
    private float ladderSpeed = 0.8f;
    public float walkSpeed = 2.0f;
    private float speed;
    /// <summary>
    /// Seconds left at the current point. It counts down only in Update's firing branch, and it is
    /// reloaded from the point's stayTime on each arrival.
    /// </summary>
    private float targetStayTime;
    /// <summary>
    /// True means the current point must be asked for a successor. It is cleared after one query
    /// and set again on arrival, so GetNextTarget runs once per point rather than every frame.
    /// </summary>
    private bool isCheckForNextTarget = true;
    public GameObject bullet;
    public GameObject firePoint;
    private GameObject currentBullet;
    private bool isBulletAnimate = false;

    public float bulletSpeed = 200.0f;
    /// <summary>
    /// True when a new bullet may be spawned; isBulletAnimate is true while currentBullet is being
    /// flown. The two flags are always switched together.
    /// </summary>
    private bool isBulletIns = true;
    private EnemyHealthController marineHealth;
	public float healthDFactor = 1.0f;
	void Start () 
	{
		LoadAnimationClips();

		player = GameObject.Find("First Person Controls");
        TargetPoints = GameObject.FindGameObjectsWithTag("MarineRifleTargets");
        marineHealth = this.gameObject.GetComponent<EnemyHealthController>();
		playerHealth = player.GetComponent<PlayerHealth>();
		SetTargetPoint();
	}

	/// <summary>
	/// Shared by MoveTowardsNextTarget and AttackPlayer so each can reset its clip's playback speed
	/// to 1.
	/// </summary>
	AnimationState currentAnim;
	void Update()
	{
        // Update does nothing until a point has been claimed. SetTargetPoint may keep retrying,
        // leaving currentTarget null.
        if (!currentTarget || marineHealth.currentHealth <= 0)
        return;
        // Patrol mode. The stay time is not counted down here, so the soldier leaves each point as
        // soon as it has a successor.
        if (PlayerPrefs.GetInt("FirstFire", 0) == 0)
        {
            if (isCheckForNextTarget)
            {
                CheckForNextTarget();
                isCheckForNextTarget = false;
            }
            else
            {
                if (nextTarget)
                    MoveNormal();
                else
                    GetComponent<Animation>().CrossFade(idleClip.name);
            }
        }
        else
        {
            // The collider is on while firing and off while running. Any other clip leaves it as
            // it was.
            if (GetComponent<Animation>().IsPlaying(fireStandingClip.name))
                GetComponent<Collider>().enabled = true;
            else if (GetComponent<Animation>().IsPlaying(runClip.name))
                GetComponent<Collider>().enabled = false;
            // For example, a stayTime of 5 at 60 fps gives about 300 frames of AttackPlayer before
            // the soldier moves on.
            targetStayTime -= Time.deltaTime;
            if (targetStayTime < 0)
            {
                if (isCheckForNextTarget)
                {
                    CheckForNextTarget();
                    isCheckForNextTarget = false;
                }
                // With no successor the soldier keeps firing while WaitForNextTarget retries every
                // 2 seconds.
                if (nextTarget)
                    MoveTowardsNextTarget();
                else
                    AttackPlayer();
            }
            else
            {
                AttackPlayer();
            }
        }
    }

    void SetTargetPoint()
    {
        // The integer Random.Range excludes the maximum, so index runs from 0 to Length - 1. An
        // occupied point starts a retry after 2 seconds with a fresh random pick. A free point
        // teleports the soldier onto it.
        int index = Random.Range(0, TargetPoints.Length);
        if (!TargetPoints[index].GetComponent<IntelligentTargetPoint>().isOccupied)
        {

            currentTarget = TargetPoints[index].transform;
            transform.position = currentTarget.position;
            currentTarget.GetComponent<IntelligentTargetPoint>().isOccupied = true;
            targetStayTime = currentTarget.GetComponent<IntelligentTargetPoint>().stayTime;
        }
        else
            StartCoroutine(WaitForTarget(2.0f));
    }

    /// <summary>
    /// The next point is reserved and the current one freed before any movement, so another soldier
    /// cannot pick the destination mid-route. A null result schedules another try in 2 seconds.
    /// </summary>
    void CheckForNextTarget()
    {
        nextTarget = currentTarget.GetComponent<IntelligentTargetPoint>().GetNextTarget();
        if (nextTarget)
        {
            currentTarget.GetComponent<IntelligentTargetPoint>().isOccupied = false;
            nextTarget.GetComponent<IntelligentTargetPoint>().isOccupied = true;
        }
        else
        {
            StartCoroutine(WaitForNextTarget(2));
            
        }

    }

    IEnumerator WaitForNextTarget(float time)
    {
        yield return new WaitForSeconds(time);
        CheckForNextTarget();
    }

    IEnumerator WaitForTarget(float time)
    {
        yield return new WaitForSeconds(time);
        SetTargetPoint();
    }

	/// <summary>
	/// Clips are looked up by name on the Animation component. Update and the movement and attack
	/// methods read the names of the fire, run, idle and walk clips.
	/// </summary>
	void LoadAnimationClips ()
	{
		fireStandingClip = GetComponent<Animation>().GetClip("Fire_standing");
		runClip = GetComponent<Animation>().GetClip("Run");
		dieOnBelt = GetComponent<Animation>().GetClip("Daying_on_belt");
		dieKnockedForward = GetComponent<Animation>().GetClip("Die_knocked_forward");
		dieKnockedBackward = GetComponent<Animation>().GetClip("Die_knocked_backward");
		dieBackward = GetComponent<Animation>().GetClip("Daying_on_back");
		jumpClip = GetComponent<Animation>().GetClip("Jump");
		idleClip = GetComponent<Animation>().GetClip("IDLE");
		lookingAroundClip = GetComponent<Animation>().GetClip("Pointing_standing");
        casualWalkClip = GetComponent<Animation>().GetClip("Walking");
		downForwardClip = GetComponent<Animation>().GetClip("Walking");
		recoverDownForwardClip = GetComponent<Animation>().GetClip("Recover_from_knocked_forward");
		knockedBackwardClip = GetComponent<Animation>().GetClip("Down_back");
		downBackwardClip = GetComponent<Animation>().GetClip("Down_back");
		recoverKnockedBackwardClip = GetComponent<Animation>().GetClip("Recover_from_knocked_backward");
		climbingLadderUp = GetComponent<Animation>().GetClip("Climbing_ladder_up");
		climbingLadderDown = GetComponent<Animation>().GetClip("Climbing_ladder_down");
	}

    /// <summary>
    /// Vector3.MoveTowards never overshoots, so the exact equality test is eventually met. For
    /// example, runSpeed 5 at a deltaTime of 0.02 moves 0.1 units per frame, so a point 3 units
    /// away is reached in 30 frames. On arrival the stay time is reloaded and the next check is
    /// re-armed.
    /// </summary>
    void MoveTowardsNextTarget()
    {
        currentAnim = GetComponent<Animation>()[runClip.name];
        GetComponent<Animation>().CrossFade(runClip.name);
        speed = runSpeed;
        currentAnim.speed = 1.0f;
        transform.position = Vector3.MoveTowards(transform.position, nextTarget.position, speed * Time.deltaTime);
        transform.LookAt(nextTarget.position);
        if (transform.position == nextTarget.position)
        {
            targetStayTime = nextTarget.GetComponent<IntelligentTargetPoint>().stayTime;
            isCheckForNextTarget = true;
            currentTarget = nextTarget;    
        }
    }

    /// <summary>
    /// Flies the bullet toward the player's current position at bulletSpeed units per second. If
    /// the bullet reaches the player it is destroyed; if the object is already gone, the flags are
    /// simply reset. Either way, AttackPlayer spawns a new bullet on its next call.
    /// </summary>
    void BulletAnimate()
    {
        if (!currentBullet)
        {
            isBulletIns = true;
            isBulletAnimate = false;
        }
        else
        {
            currentBullet.transform.position = Vector3.MoveTowards(currentBullet.transform.position, player.transform.position, bulletSpeed * Time.deltaTime);
            if (currentBullet.transform.position == player.transform.position)
            {
                Destroy(currentBullet);
                isBulletIns = true;
                isBulletAnimate = false;
            }
        }
    }

    /// <summary>
    /// The walking counterpart of MoveTowardsNextTarget, used only in patrol mode. It uses
    /// walkSpeed and the walk clip, with the same arrival handling.
    /// </summary>
    void MoveNormal()
    {
        GetComponent<Animation>().CrossFade(casualWalkClip.name);
        speed = walkSpeed;
        transform.position = Vector3.MoveTowards(transform.position, nextTarget.position, speed * Time.deltaTime);
        transform.LookAt(nextTarget.position);
        if (transform.position == nextTarget.position)
        {
            targetStayTime = nextTarget.GetComponent<IntelligentTargetPoint>().stayTime;
            isCheckForNextTarget = true;
            currentTarget = nextTarget;    
        }
    }


	/// <summary>
	/// Damage is applied every frame and scaled by deltaTime, apart from the bullet's flight. The
	/// player therefore loses healthDFactor health per second of attack: with the default of 1, a
	/// 5-second stay costs 5.
	/// </summary>
	void AttackPlayer()
	{
		transform.LookAt(player.transform.position);
        GetComponent<Animation>().CrossFade(fireStandingClip.name);
		currentAnim = GetComponent<Animation>()[fireStandingClip.name];
		currentAnim.speed = 1.0f;
        if (isBulletIns)
        {
            currentBullet = (GameObject)Instantiate(bullet, firePoint.transform.position, firePoint.transform.rotation);
            isBulletIns = false;
            isBulletAnimate = true;
        }
        if (isBulletAnimate)
             BulletAnimate();
		playerHealth.TakeDamage (Time.deltaTime * healthDFactor);
	}
}
