/*
 * Runs an enemy marine that holds one of the scene's "MarineRocketTargets" points, fires at the
 * player from it for that point's stay time, and then runs to the next point the current one
 * offers. Start picks a random free point and teleports there. While the "FirstFire" preference is
 * 0, Update only plays a passive clip facing the player. After that, Update calls AttackPlayer
 * while the stay timer runs and MoveTowardsNextTarget once it expires. Occupancy flags on
 * IntelligentTargetPoint are shared by every marine that uses the same points.
 */
using UnityEngine;
using System.Collections;

public class MarineRocketAI : MonoBehaviour {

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
	private AnimationClip defaultClip;
	private GameObject player;
	private PlayerHealth playerHealth;
	private GameObject[] TargetPoints;

	public Transform currentTarget;
	public Transform nextTarget;
	public float speed;
	public float runSpeed = 2.0f;
	public float ladderSpeed = 0.8f;
	public float walkSpeed = 0.5f;
	private float targetStayTime;
	/// <summary>
	/// Makes CheckForNextTarget run once per expired stay; it is set back to true on arrival at a
	/// new point.
	/// </summary>
	private bool isCheckForNextTarget = true;
	public GameObject bullet;
	public GameObject firePoint;
	private GameObject currentBullet;
	private bool isBulletAnimate;
	public float bulletSpeed = 200f;
	/// <summary>
	/// Together with isBulletAnimate, this flips as a pair, so each marine has at most one bullet
	/// in flight.
	/// </summary>
	private bool isBulletIns = true;
	private EnemyHealthController marineHealth;
	private AnimationState currentAnim;
	public float healthDFactor = 1f;
	private int index;

	// Use this for initialization
	void Start () {
		LoadAnimationClips();

		player = GameObject.Find("First Person Controls");
		TargetPoints = GameObject.FindGameObjectsWithTag("MarineRocketTargets");
		marineHealth = gameObject.GetComponent<EnemyHealthController>();
		playerHealth = player.GetComponent<PlayerHealth>();
		SetTargetPoint();
		// Random.Range with int bounds excludes the maximum, so this gives 0 or 1 with equal odds.
		if(Random.Range(0, 2) == 1)
			defaultClip = idleClip;
		else
			defaultClip =  lookingAroundClip;
	}
	
	// Update is called once per frame
	void Update () {
		// A missing key reads as 0, so the marine stays passive until something stores a non-zero
		// "FirstFire".
		if(PlayerPrefs.GetInt("FirstFire", 0) == 0)
		{
			GetComponent<Animation>().CrossFade(defaultClip.name);
			transform.LookAt(player.transform.position);
			return;
		}
		// Also covers the time when SetTargetPoint is still retrying and currentTarget is null.
		if (!currentTarget || marineHealth.currentHealth <= 0f) return;
		

		// The collider is on while firing and off while running; during any other clip it keeps
		// its last state.
		if (GetComponent<Animation>().IsPlaying(fireStandingClip.name)) 
		{
			GetComponent<Collider>().enabled = true;
		} 
		else if (GetComponent<Animation>().IsPlaying(runClip.name)) 
		{
			GetComponent<Collider>().enabled = false;
		}
		// Example: a stayTime of 3 goes negative after about 3 s of frames, and only then does the
		// marine look for a next point.
		targetStayTime -= Time.deltaTime;
		if(targetStayTime < 0) {
			
			if(isCheckForNextTarget) {
				CheckForNextTarget();
				isCheckForNextTarget = false;
			}
			// If no next point was granted, the marine keeps attacking while WaitForNextTarget
			// retries every 2 s.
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
		// Needs at least one tagged point; the int overload gives an index from 0 to Length - 1.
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
			// The old point is released and the new one claimed before the run starts, so no other
			// marine can pick the destination.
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
		currentAnim = GetComponent<Animation>()[runClip.name];
		GetComponent<Animation>().CrossFade(runClip.name);

		speed = runSpeed;
		currentAnim.speed = 1.0f;

		// At runSpeed 2 and 60 frames per second, each step is about 0.033 units. MoveTowards
		// lands exactly on the target with its last step, which lets the equality check below
		// succeed.
		transform.position = Vector3.MoveTowards(transform.position, 
		                                         nextTarget.position, 
		                                         speed * Time.deltaTime);
		transform.LookAt(nextTarget.position);
		if(transform.position == nextTarget.position) {
			targetStayTime = nextTarget.GetComponent<IntelligentTargetPoint>().stayTime;
			isCheckForNextTarget = true;
			currentTarget = nextTarget;
		}
	}
	void BulletAnimate()
	{
		// If the bullet was destroyed elsewhere, clearing the flags lets AttackPlayer spawn a new
		// one on its next call.
		if(!currentBullet) {
			isBulletIns = true;
			isBulletAnimate = false;
			return;
		}
		// The bullet moves only while AttackPlayer runs, so it hangs in place while the marine
		// runs. At bulletSpeed 200 it moves about 3.3 units per frame at 60 frames per second.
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
		
		// This damage doesn't depend on the bullet: with healthDFactor 1 the player loses 1 health
		// per second of attacking at any frame rate.
		playerHealth.TakeDamage(Time.deltaTime * healthDFactor);
		
	}
}
