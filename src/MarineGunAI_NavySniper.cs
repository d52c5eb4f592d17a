/*
 * A marine variant that claims a free MarineRocketTargets point and faces the player in the
 * shooting animation for that point's stay time. It then runs to a random free neighbour and
 * repeats. Points are shared through IntelligentTargetPoint.isOccupied, which is set on the
 * destination when it is chosen and cleared on the point left behind; failed claims or draws are
 * retried every 2 s. Movement speed depends on the names of the two points, and this class calls
 * no damage method.
 */
using UnityEngine;
using System.Collections;


public class MarineGunAI_NavySniper : MonoBehaviour {


	
	AnimationClip twoHandShootingClip;
	AnimationClip runClip;
	AnimationClip dieOnBelt;
	AnimationClip dieBackward;
	AnimationClip dieKnockedForward;
	AnimationClip dieKnockedBackward;
	AnimationClip runShootClip;
	AnimationClip jumpClip;
	AnimationClip idleClip;
	AnimationClip lookingAroundClip;
	AnimationClip twoHandsPointingClip;
	AnimationClip rollingClip;
	AnimationClip cautiousWalkClip;
	AnimationClip casualWalkClip;
	AnimationClip downForwardClip;
	AnimationClip recoverDownForwardClip;
	AnimationClip knockedBackwardClip;
	AnimationClip downBackwardClip;
	AnimationClip recoverKnockedBackwardClip;

	/// <summary>
	/// These are units per second for MoveTowards: a 4-unit leg takes 2 s at runSpeed 2 and 5 s at
	/// ladderSpeed 0.8.
	/// </summary>
	public float runSpeed = 2; 
	public float ladderSpeed=0.8f;
	public float walkSpeed = 0.5f;
	GameObject player;
	bool isCheckForNextTarget = true;

	GameObject[] TargetPoints;
	public Transform currentTarget;
	public Transform nextTarget;
	public float speed;
	public float healthDFactor=1f;
	float targetStayTime;

	EnemyHealthController marineHealth;

	
	// Use this for initialization
	void Start () {
		LoadAnimationClips();

		player = GameObject.Find("First Person Controls");
		// Needs at least one tagged point with IntelligentTargetPoint, because an empty array
		// makes the index draw out of range.
		TargetPoints = GameObject.FindGameObjectsWithTag("MarineRocketTargets");
		marineHealth = gameObject.GetComponent<EnemyHealthController>();

		SetTargetPoint();
		
	}
	
	// Update is called once per frame
	void Update () {

		// currentTarget stays null until a claim succeeds, so a marine whose first point was taken
		// does nothing for at least 2 s.
		if(currentTarget == null || marineHealth.currentHealth <= 0) return;


		
			targetStayTime -=Time.deltaTime; 
			
			if(targetStayTime <0){
				
				if(isCheckForNextTarget){
					CheckForNextTarget();
					isCheckForNextTarget = false;
				}
				

				// While a failed draw is retried, nextTarget is null. No movement or animation
				// change happens then, and the last cross-faded clip keeps playing.
				if(nextTarget){
					MoveTowardsNextTarget();
				}
			}else{
				transform.LookAt(player.transform.position);
				GetComponent<Animation>().CrossFade(twoHandShootingClip.name);
			}

		

	}


	/// <summary>
	/// Teleports onto the claimed point and takes its stay time. A taken point is not replaced by
	/// another draw right away; the draw is repeated after 2 s.
	/// </summary>
	void SetTargetPoint(){
		int index = UnityEngine.Random.Range(0,TargetPoints.Length);
		if(!TargetPoints[index].GetComponent<IntelligentTargetPoint>().isOccupied){
			currentTarget = TargetPoints[index].transform;
			transform.position = currentTarget.position;
			currentTarget.GetComponent<IntelligentTargetPoint>().isOccupied = true;
			targetStayTime = currentTarget.GetComponent<IntelligentTargetPoint>().stayTime;
			
		}else{
			StartCoroutine(WaitForTarget(2));
		}
	}
	
	void CheckForNextTarget(){
		nextTarget = currentTarget.GetComponent<IntelligentTargetPoint>().GetNextTarget();
		if(nextTarget){
			// The flags move at the moment of choice, so the destination stays reserved for the
			// whole trip.
			currentTarget.GetComponent<IntelligentTargetPoint>().isOccupied = false;
			nextTarget.GetComponent<IntelligentTargetPoint>().isOccupied = true;  
		}else{
			StartCoroutine(WaitForNextTarget(2));
		}
	}
	
	IEnumerator WaitForNextTarget(float time){
		yield return new WaitForSeconds(time);
		CheckForNextTarget();
	}
	
	IEnumerator WaitForTarget(float time){
		yield return new WaitForSeconds(time);
		SetTargetPoint();
	}

	void LoadAnimationClips(){
		twoHandShootingClip = GetComponent<Animation>().GetClip("MG_TwoHhands_shooting_staying");
		runClip = GetComponent<Animation>().GetClip("MG_run");
		dieOnBelt = GetComponent<Animation>().GetClip("MG_Die_on_belt");
		dieKnockedForward = GetComponent<Animation>().GetClip("MG_Die_knocked_forward");
		dieKnockedBackward = GetComponent<Animation>().GetClip("MG_Die_knocked_backward");
		dieBackward = GetComponent<Animation>().GetClip("MG_Die_on_back");
		runShootClip = GetComponent<Animation>().GetClip("MG_Combat_run");
		jumpClip = GetComponent<Animation>().GetClip("MG_Jump");
		idleClip = GetComponent<Animation>().GetClip("MG_IDLE");
		lookingAroundClip = GetComponent<Animation>().GetClip("MG_Looking_around_staying");
		twoHandsPointingClip = GetComponent<Animation>().GetClip("MG_TwoHands_pointing_staying") ;
		rollingClip = GetComponent<Animation>().GetClip("MG_FromStaying_toSquat_B");
		cautiousWalkClip = GetComponent<Animation>().GetClip("MG_Cautious_walk");
		casualWalkClip = GetComponent<Animation>().GetClip("MG_Casual_walk");
		downForwardClip = GetComponent<Animation>().GetClip("MG_Down_forward");
		recoverDownForwardClip = GetComponent<Animation>().GetClip("MG_Recover_from_knocked_forward");
		knockedBackwardClip = GetComponent<Animation>().GetClip("MG_Knocked_backward");
		downBackwardClip = GetComponent<Animation>().GetClip("MG_Down_back");
		recoverKnockedBackwardClip = GetComponent<Animation>().GetClip("MG_Recover_from_knocked_forward");
	}


   

	void MoveTowardsNextTarget(){

			// In every branch, only the run state's playback speed is set.
			AnimationState anim = GetComponent<Animation>()[runClip.name] ;

			// Points with the same name count as level ground, so the marine runs at runSpeed.
			if(currentTarget.gameObject.name == nextTarget.gameObject.name){
				GetComponent<Animation>().CrossFade(runClip.name);
				speed = runSpeed; 
				anim.speed = 1; 
			}else if(currentTarget.gameObject.name == "Ground" && nextTarget.gameObject.name == "Top"){
				GetComponent<Animation>().CrossFade(runClip.name);
				speed = ladderSpeed; 
				anim.speed = 1; 
			}else if(currentTarget.gameObject.name == "JumpUpper" && nextTarget.gameObject.name == "JumpLower"){
				GetComponent<Animation>().CrossFade(jumpClip.name);
				speed = ladderSpeed; 
				anim.speed = 1; 
			}else if(currentTarget.gameObject.name == "JumpLower" && nextTarget.gameObject.name == "JumpUpper"){
				GetComponent<Animation>().CrossFade(jumpClip.name);
				speed = ladderSpeed; 
				anim.speed = 1; 
			}else if(currentTarget.gameObject.name == "Top" && nextTarget.gameObject.name == "Ground"){
				GetComponent<Animation>().CrossFade(runClip.name);
				speed = ladderSpeed; 
				anim.speed = 1; 
			}else{
				GetComponent<Animation>().CrossFade(runClip.name);
				speed = runSpeed; 
				anim.speed = 1; 
			}
			
		
		transform.position = Vector3.MoveTowards(transform.position,nextTarget.position , speed*Time.deltaTime);
		transform.LookAt(nextTarget.position);
		
		// MoveTowards stops exactly on the point, so arrival is an exact equality. The new stay
		// time then begins and another draw is armed.
		if(transform.position == nextTarget.position){
			targetStayTime = nextTarget.GetComponent<IntelligentTargetPoint>().stayTime;
			isCheckForNextTarget = true;
			currentTarget = nextTarget;
		}
		
		
	}



	
}
