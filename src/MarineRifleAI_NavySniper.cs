/*
 * Runs a soldier with the same point-claiming and one-bullet logic as MarineRifleAI, but it
 * attacks from the first frame and never checks the "FirstFire" flag. Start claims a random free
 * point tagged "MarineRifleTargets". Update then fires for that point's stay time and afterwards
 * runs to the successor given by IntelligentTargetPoint.GetNextTarget. Points are shared with
 * other soldiers through isOccupied. A taken start point is retried every 0.1 seconds instead of
 * every 2.
 */
using UnityEngine;
using System.Collections;

public class MarineRifleAI_NavySniper : MonoBehaviour {
    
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

    public GameObject bullet;
 
    public GameObject firePoint;
    private GameObject currentBullet;
    private bool isBulletAnimate = false;
	
    /// <summary>
    /// Filled once in Start. SetTargetPoint picks from it at random and throws if it is empty.
    /// </summary>
    GameObject[] TargetPoints;
    public Transform currentTarget;
    public Transform nextTarget;
    public float runSpeed = 2.0f;
    public float ladderSpeed = 0.8f;
    public float walkSpeed = 0.5f;
    public float speed;
    /// <summary>
    /// Seconds left firing at the current point. Update counts it down, and MoveTowardsNextTarget
    /// reloads it on each arrival.
    /// </summary>
    private float targetStayTime;
    /// <summary>
    /// Re-armed on arrival so the successor query runs once per point instead of every frame.
    /// </summary>
    private bool isCheckForNextTarget = true;
    public float bulletSpeed = 200.0f;
    /// <summary>
    /// True when a new bullet may be spawned. It is cleared while currentBullet is in flight and
    /// restored by BulletAnimate.
    /// </summary>
    private bool isBulletIns = true;
	/// <summary>
	/// The slot chosen by the latest SetTargetPoint attempt.
	/// </summary>
	private int index;
	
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
	
	void Update()
	{
        // Update stays idle until a start point is claimed and once health reaches zero or below.
        if (!currentTarget || marineHealth.currentHealth <= 0)
            return;
		// The collider is enabled while firing and disabled while running. Other clips leave it
		// unchanged.
		if(GetComponent<Animation>().IsPlaying(fireStandingClip.name))
			GetComponent<Collider>().enabled = true;
		else if(GetComponent<Animation>().IsPlaying(runClip.name))
			GetComponent<Collider>().enabled = false;
        // For example, a stayTime of 4 at a deltaTime of 0.02 gives 200 frames of firing before
        // the soldier looks for a successor.
        targetStayTime -= Time.deltaTime;
        if (targetStayTime < 0)
        {
            if (isCheckForNextTarget)
            {
                CheckForNextTarget();
                isCheckForNextTarget = false;
            }
            // Without a successor the soldier keeps attacking, and WaitForNextTarget retries in 2
            // seconds.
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

   
    void SetTargetPoint()
    {
        // The integer Random.Range gives 0 to Length - 1. A free point is claimed and the soldier
        // is placed on it. A taken point retries after 0.1 seconds with a new random index.
        index = Random.Range(0, TargetPoints.Length);
        if (!TargetPoints[index].GetComponent<IntelligentTargetPoint>().isOccupied)
        {

            currentTarget = TargetPoints[index].transform;
            transform.position = currentTarget.position;
            currentTarget.GetComponent<IntelligentTargetPoint>().isOccupied = true;
            targetStayTime = currentTarget.GetComponent<IntelligentTargetPoint>().stayTime;
        }
        else
            StartCoroutine(WaitForTarget(0.1f));
    }

    /// <summary>
    /// Reserves the next point and frees the current one before moving. Keeps retrying every 2
    /// seconds while GetNextTarget returns null.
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
            StartCoroutine(WaitForNextTarget(2));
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
    /// Moves at runSpeed without overshooting, so the equality check is eventually met. For
    /// example, the default 2 units per second at a deltaTime of 0.05 is 0.1 units per frame. On
    /// arrival the point becomes current and its stay time is loaded.
    /// </summary>
    void MoveTowardsNextTarget()
    {
		
        AnimationState currentAnim = GetComponent<Animation>()[runClip.name];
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
    /// Moves the single bullet toward the player's present position. When the bullet arrives, or
    /// the object is already gone, the flags reset so the next AttackPlayer call spawns another.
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
	/// Unlike the other variants, this does not reset the fire clip's playback speed. Damage is
	/// healthDFactor per second of attacking, independent of the bullet.
	/// </summary>
	void AttackPlayer()
	{
		transform.LookAt(player.transform.position);
        GetComponent<Animation>().CrossFade(fireStandingClip.name);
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
