/*
 * Runs a marine that does nothing until it collides with an object named "Collider". It then moves
 * onto its assigned "MarineRifleTargets" point and afterwards hops between points. Start claims a
 * random free point by teleporting onto it. OnCollisionEnter sets isHeliMode. Update then calls
 * HeliMode until the marine stands on currentTarget and isNormalMode turns on, and after that
 * calls NormalMode each frame. NormalMode only aims and plays the fire clip; it spawns no bullets
 * and does no damage.
 */
using UnityEngine;
using System.Collections;

public class MarineRocketAIHeli_NavySniper : MonoBehaviour {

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
	private GameObject[] TargetPoints;

	public int currentWayPoint = -1;
	public Transform currentTarget;
	public Transform nextTarget;
	/// <summary>
	/// HeliMode uses this as its approach speed. It has no initializer, so it is 0 unless set in
	/// the Inspector, and MoveTowardsNextTarget replaces it with runSpeed.
	/// </summary>
	public float speed;
	public float runSpeed = 2.0f;
	public float ladderSpeed = 0.8f;
	public float walkSpeed = 0.5f;
	private float targetStayTime;
	private bool isCheckForNextTarget = true;
	private EnemyHealthController marineHealth;
	public float healthDFactor = 1f;
	/// <summary>
	/// Both flags are public: isHeliMode gates all behaviour, and isNormalMode picks the flight
	/// phase or the point-hopping phase.
	/// </summary>
	public bool isNormalMode;
	public bool isHeliMode;


	// Use this for initialization
	void Start () {
		LoadAnimationClips();
		
		player = GameObject.Find("First Person Controls");
		TargetPoints = GameObject.FindGameObjectsWithTag("MarineRifleTargets");
		marineHealth = gameObject.GetComponent<EnemyHealthController>();
		SetTargetPoint();
	}
	
	// Update is called once per frame
	void Update () {
		// Nothing runs before the collision, including the stay timer, so the countdown starts
		// only in NormalMode.
		if(!isHeliMode) return;
		
		if(isNormalMode)
		{
			NormalMode();
		}
		else
		{
			HeliMode();
		}
	}

	void SetTargetPoint()
	{
		// Needs at least one tagged point. An occupied pick is retried every 0.1 s through
		// WaitForTarget.
		int index = Random.Range(0, TargetPoints.Length);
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
		// A granted point swaps occupancy at once; a null answer retries every 2 s through
		// WaitForNextTarget.
		nextTarget = currentTarget.GetComponent<IntelligentTargetPoint>().GetNextTarget();
		if(nextTarget)
		{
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
		fireStandingClip = GetComponent<Animation>().GetClip("MRG_Fire_standing");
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
		if(transform.position == nextTarget.position) {
			targetStayTime = nextTarget.GetComponent<IntelligentTargetPoint>().stayTime;
			isCheckForNextTarget = true;
			currentTarget = nextTarget;
		}
	}

	void HeliMode()
	{
		if(currentTarget)
		{
			// With speed 0, MoveTowards leaves the position unchanged, so the switch happens only
			// if the marine already sits on the point.
			transform.position = Vector3.MoveTowards(transform.position, currentTarget.position, speed * Time.deltaTime);
			if(transform.position == currentTarget.position)
			{
				isNormalMode = true;
			}
		}
	}

	void NormalMode()
	{
		if (!currentTarget || marineHealth.currentHealth <= 0f) return;


		targetStayTime -= Time.deltaTime;
		// If the stay has expired and no next point exists, nothing changes here and the last
		// crossfaded clip keeps playing.
		if(targetStayTime < 0.0f) {
			
			if(isCheckForNextTarget) {
				CheckForNextTarget();
				isCheckForNextTarget = false;
			}
			if(nextTarget)
				MoveTowardsNextTarget();
		}
		else
		{
			transform.LookAt(player.transform.position);
			GetComponent<Animation>().CrossFade(fireStandingClip.name);
		}
	}
	void OnCollisionEnter(Collision other)
	{
		// The match is by exact object name, not tag or layer.
		if(other.gameObject.name == "Collider")
		{
			isHeliMode = true;
			// A kinematic rigidbody ignores forces and gravity, so physics doesn't undo the
			// positions that HeliMode and MoveTowardsNextTarget write.
			GetComponent<Rigidbody>().isKinematic = true;
			print("bbbbbbbbbbbbbbbbbbbbbbbb");
		}
	}
}
