/*
 * Runs a rifle marine that holds one "MarineRifleTargets" point, attacks the player for that
 * point's stay time, then runs to the point the current one hands out, and repeats. It acts from
 * the first frame and waits on no preference or collision. Start claims a random free point.
 * Update counts down the stay timer and chooses between AttackPlayer and MoveTowardsNextTarget.
 * AttackPlayer keeps one bullet in flight toward the player while draining the player's health.
 */
using UnityEngine;
using System.Collections;


public class MarineRocketAI_NavySniper : MonoBehaviour {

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
	private GameObject[] TargetPoints;

	public Transform currentTarget;
	public Transform nextTarget;
	public float speed;
	public float bulletSpeed = 200f;
	public float runSpeed = 2.0f;
	public float ladderSpeed = 0.8f;
	public float walkSpeed = 0.5f;
	private float targetStayTime;
	private bool isCheckForNextTarget = true;
	public GameObject bullet;
	public GameObject firePoint;
	private GameObject currentBullet;
	private bool isBulletAnimate;
	private EnemyHealthController marineHealth;
	private AnimationState currentAnim;
	/// <summary>
	/// Health removed from the player per second of attacking.
	/// </summary>
	public float healthDFactor = 1f;
	private int index;
	/// <summary>
	/// True when AttackPlayer may spawn a new bullet; it stays false until the bullet in flight is
	/// gone.
	/// </summary>
	private bool isBulletIns = true;

	// Use this for initialization
	void Start () {
		LoadAnimationClips();
		
		player = GameObject.Find("First Person Controls");
		TargetPoints = GameObject.FindGameObjectsWithTag("MarineRifleTargets");
		marineHealth = gameObject.GetComponent<EnemyHealthController>();
		playerHealth = player.GetComponent<PlayerHealth>();
		SetTargetPoint();

	}
	
	// Update is called once per frame
	void Update () {
		
		// A dead marine, or one whose point is still being retried, does nothing at all, including
		// damage.
		if (!currentTarget || marineHealth.currentHealth <= 0f) return;
		
		
		// Firing turns the collider on and running turns it off; other clips leave it as it was.
		if (GetComponent<Animation>().IsPlaying(fireStandingClip.name)) 
		{
			GetComponent<Collider>().enabled = true;
		} 
		else if (GetComponent<Animation>().IsPlaying(runClip.name)) 
		{
			GetComponent<Collider>().enabled = false;
		}
		targetStayTime -= Time.deltaTime;
		// Example: stayTime 4 at 60 frames per second goes negative after about 240 frames.
		if(targetStayTime < 0) {
			
			if(isCheckForNextTarget) {
				CheckForNextTarget();
				isCheckForNextTarget = false;
			}
			// Without a granted point the marine keeps attacking while a retry runs every 2 s.
			if(nextTarget)
				MoveTowardsNextTarget();
			else
				AttackPlayer();
		}
		else
			AttackPlayer();
	}
	
	void SetTargetPoint()
	{
		// The int overload returns 0 to Length - 1 and needs at least one tagged point.
		index = Random.Range(0, TargetPoints.Length);
		if(!TargetPoints[index].GetComponent<IntelligentTargetPoint>().isOccupied) {
			currentTarget = TargetPoints[index].transform;
			transform.position = currentTarget.position;
			currentTarget.GetComponent<IntelligentTargetPoint>().isOccupied = true;	
			targetStayTime = currentTarget.GetComponent<IntelligentTargetPoint>().stayTime;
		}
		else
			StartCoroutine(WaitForTarget(0.1f));
	}
	void CheckForNextTarget()
	{
		nextTarget = currentTarget.GetComponent<IntelligentTargetPoint>().GetNextTarget();
		if(nextTarget)
		{
			// The old point is released and the new one claimed before moving, so two marines
			// can't head for the same point.
			currentTarget.GetComponent<IntelligentTargetPoint>().isOccupied = false;
			nextTarget.GetComponent<IntelligentTargetPoint>().isOccupied = true;
		}
		else
			StartCoroutine(WaitForNextTarget(2f));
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
	void LoadAnimationClips()
	{
		fireStandingClip = GetComponent<Animation>().GetClip("MRG_Fire_squat");
		runClip = GetComponent<Animation>().GetClip("MRG_Run");
		dieOnBelt =  GetComponent<Animation>().GetClip("MRG_Daying_on_belt");
		dieKnockedForward = GetComponent<Animation>().GetClip("MRG_Die_knocked_forward");
		dieKnockedBackward =  GetComponent<Animation>().GetClip("MRG_Die_knocked_backward");
		dieBackward = GetComponent<Animation>().GetClip("MRG_Daying_on_back");
		jumpClip = GetComponent<Animation>().GetClip("MRG_Jump");
		idleClip = GetComponent<Animation>().GetClip("MRG_IDLE");
		lookingAroundClip = GetComponent<Animation>().GetClip("MRG_Pointing_standing");
		casualWalkClip = GetComponent<Animation>().GetClip("MRG_Walking");
		downForwardClip = GetComponent<Animation>().GetClip("MRG_Down_forward");
		recoverDownForwardClip = GetComponent<Animation>().GetClip("MRG_Recover_from_knocked_forward");
		knockedBackwardClip = GetComponent<Animation>().GetClip("MRG_Knocked_backward");
		downBackwardClip = GetComponent<Animation>().GetClip("MRG_Down_back");
		recoverKnockedBackwardClip = GetComponent<Animation>().GetClip("MRG_Recover_from_knocked_backward");
		climbingLadderUp = GetComponent<Animation>().GetClip("MRG_Climbing_ladder_up");
		climbingLadderDown = GetComponent<Animation>().GetClip("MRG_Climbing_ladder_down");
	}
	void MoveTowardsNextTarget()
	{
		AnimationState currentAnim = GetComponent<Animation>()[runClip.name];
		GetComponent<Animation>().CrossFade(runClip.name);

		speed = runSpeed;
		currentAnim.speed = 1.0f;

		transform.position = Vector3.MoveTowards(transform.position, 
		                                         nextTarget.position, 
		                                         speed * Time.deltaTime);
		transform.LookAt(nextTarget.position);
		// MoveTowards ends exactly on the target, so this test succeeds. Arrival restarts the stay
		// timer from the new point and re-arms the next-target check.
		if(transform.position == nextTarget.position) {
			targetStayTime = nextTarget.GetComponent<IntelligentTargetPoint>().stayTime;
			isCheckForNextTarget = true;
			currentTarget = nextTarget;
		}
	}
	void BulletAnimate()
	{
		// If the bullet was destroyed elsewhere, resetting the flags lets the next AttackPlayer
		// spawn another.
		if(!currentBullet) {
			isBulletIns = true;
			isBulletAnimate = false;
			return;
		}
		// The bullet moves only during AttackPlayer and chases the player's current position, so a
		// moving player makes the chase longer.
		currentBullet.transform.position = Vector3.MoveTowards(currentBullet.transform.position, 
		                                         			   player.transform.position, 
		                                        				bulletSpeed * Time.deltaTime);
		if(currentBullet.transform.position == player.transform.position) {
			Destroy(currentBullet);
			isBulletIns = true;
			isBulletAnimate = false;
		}
	}
	void AttackPlayer()
	{
		transform.LookAt(player.transform.position);
		GetComponent<Animation>().CrossFade(fireStandingClip.name);
		currentAnim = GetComponent<Animation>()[fireStandingClip.name];
		currentAnim.speed = 1.0f;
		if(isBulletIns) {
			currentBullet = Instantiate(bullet, firePoint.transform.position, firePoint.transform.rotation) as GameObject;
			isBulletIns = false;
			isBulletAnimate = true;
		}
		
		if(isBulletAnimate)
			BulletAnimate();
		
		// With healthDFactor 1 the player loses 1 health per second of attacking, whether or not
		// the bullet arrives.
		playerHealth.TakeDamage(Time.deltaTime * healthDFactor);
		
	}
}
