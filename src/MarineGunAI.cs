/*
 * Drives a marine enemy that claims a free tagged target point, waits there for that point's stay
 * time, then moves on to a random free neighbour point. Points are shared through
 * IntelligentTargetPoint.isOccupied: claiming a point sets the flag, leaving one clears it, and a
 * failed claim or draw is retried every 2 s by a coroutine. A PlayerPrefs flag picks between a
 * calm patrol (walk, point, idle) and combat, where the marine runs between points and, while
 * stopped, alternates standing fire that calls PlayerHealth.TakeDamage with lying down.
 */
using UnityEngine;
using System.Collections;

public class MarineGunAI : MonoBehaviour {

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



	public float runSpeed = 5; 
	float ladderSpeed=0.8f;
	public float walkSpeed = 2;
	GameObject player;
	bool isCheckForNextTarget = true;

	PlayerHealth playerHealth;
	GameObject[] TargetPoints;
	public Transform currentTarget;
	public Transform nextTarget;
	float speed;
	public float healthDFactor=1f;
	float targetStayTime;

	EnemyHealthController marineHealth;

	public GameObject muzzleFire;

	AnimationState currentAnim;
	float hideWaitTime;//time player hide when ai point at him.. and vice versa during ai exposed.


	// Use this for initialization
	void Start () {
		LoadAnimationClips();

		// Start requires an object named First Person Controls that carries PlayerHealth, and at
		// least one MarineGunTargets point with an IntelligentTargetPoint.
		player = GameObject.Find("First Person Controls");
		TargetPoints = GameObject.FindGameObjectsWithTag("MarineGunTargets");
		marineHealth = gameObject.GetComponent<EnemyHealthController>();
		playerHealth = player.GetComponent<PlayerHealth>();

		// Clips load before anything reads their names. If the drawn point is taken, currentTarget
		// stays null and Update does nothing until the 2 s retry succeeds.
		InitialTargetPoint();
		
		

		muzzleFire.SetActive(false);
		
	}
	
	// Update is called once per frame
	void Update () {

		if(currentTarget == null || marineHealth.currentHealth <= 0) return;


		
		// GetInt returns 0 when the FirstFire key was never saved, so the marine patrols until a
		// nonzero value is stored under that key.
		if(PlayerPrefs.GetInt("FirstFire",0) == 0){
			NormalGamePlay();
		}else{
			ShootingGamePlay();
		}


	}


	void InitialTargetPoint(){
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

	/// <summary>
	/// Moves the occupied flag from the current point to the chosen one at the moment of choice, so
	/// no other marine can pick the destination while this one travels there.
	/// </summary>
	void CheckForNextTarget(){
		nextTarget = currentTarget.GetComponent<IntelligentTargetPoint>().GetNextTarget();
		if(nextTarget){
			currentTarget.GetComponent<IntelligentTargetPoint>().isOccupied = false;
			nextTarget.GetComponent<IntelligentTargetPoint>().isOccupied = true;  
		}else{
			// A null pick leaves nextTarget null, and the draw repeats every 2 s until a free
			// neighbour comes up.
			StartCoroutine(WaitForNextTarget(2));
		}
	}

	IEnumerator WaitForNextTarget(float time){
		yield return new WaitForSeconds(time);
		CheckForNextTarget();
	}

	IEnumerator WaitForTarget(float time){
		yield return new WaitForSeconds(time);
		InitialTargetPoint();
	}


	/// <summary>
	/// Every clip used later (run, walk, idle, pointing, shooting, lying) must exist on the
	/// Animation component under these names. GetClip returns null otherwise, and reading that
	/// clip's name then throws.
	/// </summary>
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

			AnimationState anim = GetComponent<Animation>()[runClip.name] ;
			GetComponent<Animation>().CrossFade(runClip.name);
			speed = runSpeed; 
			anim.speed = 1; 
		
		
		transform.position = Vector3.MoveTowards(transform.position,nextTarget.position , speed*Time.deltaTime);
		transform.LookAt(nextTarget.position);
		
		// MoveTowards lands exactly on the target, so equality marks arrival. The new stay time
		// then starts, and a new draw is armed for when it runs out.
		if(transform.position == nextTarget.position){
			targetStayTime = nextTarget.GetComponent<IntelligentTargetPoint>().stayTime;
			isCheckForNextTarget = true;
			currentTarget = nextTarget;
		}
		
		
	}
	
	void MoveNormal(){
		GetComponent<Animation>().CrossFade(cautiousWalkClip.name);
		speed = walkSpeed;
		transform.position = Vector3.MoveTowards(transform.position,nextTarget.position , speed*Time.deltaTime);
		transform.LookAt(nextTarget.position);
		if(transform.position == nextTarget.position){
			targetStayTime = nextTarget.GetComponent<IntelligentTargetPoint>().stayTime;
			isCheckForNextTarget = true;
			currentTarget = nextTarget;
		}
	}

	void NormalGamePlay(){

		// While the stay time lasts, the marine points its weapon. Afterwards it draws a next
		// point once, then walks there, or idles while a failed draw waits for its retry.
		targetStayTime -=Time.deltaTime; 
		
		if(targetStayTime <0){
			
			if(isCheckForNextTarget){
				CheckForNextTarget();
				isCheckForNextTarget = false;
			}else{
				if(nextTarget){
					MoveNormal();
				}else{
					GetComponent<Animation>().CrossFade(idleClip.name);
				}
			}
		}else{
			GetComponent<Animation>().CrossFade(twoHandsPointingClip.name); 
		}
	}

	void ShootingGamePlay(){
		// The collider is on while the shooting clip plays and off while running or lying. When
		// neither case matches, it keeps its last state.
		if(GetComponent<Animation>().IsPlaying(twoHandShootingClip.name)) {
			GetComponent<Collider>().enabled = true;
		}
		else if(GetComponent<Animation>().IsPlaying(runClip.name) || GetComponent<Animation>().IsPlaying(downForwardClip.name)){
			GetComponent<Collider>().enabled = false;
		}

		targetStayTime -=Time.deltaTime;
		
		if(targetStayTime <0){

			if(isCheckForNextTarget){
				CheckForNextTarget();
				isCheckForNextTarget = false;
			}

			// After a failed draw nextTarget is null, so the marine keeps attacking until the
			// retry finds a point.
			if(nextTarget){
				MoveTowardsNextTarget();
				muzzleFire.SetActive(false);
			}else{
				AttackPlayer();
			}
		}else{
			AttackPlayer();
		}
		
	}

	/// <summary>
	/// hideWaitTime starts at 0, so the first call rolls at once while isStand is true and then
	/// flips it: the marine first lies down for 4 to 8 s.
	/// </summary>
	bool isStand = true;
	
	/// <summary>
	/// Alternates standing fire and lying down. hideWaitTime counts down the time left in the
	/// phase, so a phase lasts the rolled value (a roll of 6 gives 6 s). The roll made
	/// while standing sets the length of the following lying phase (4 to 8), and the other sets the
	/// standing phase (3 to 7).
	/// </summary>
	void AttackPlayer(){
		hideWaitTime -=Time.deltaTime;
		if (hideWaitTime < 0){
			int randomTime = 0;
			if (isStand){
				randomTime = Random.Range(4, 9);
			}
			else{
				randomTime = Random.Range(3, 8);
			}
			hideWaitTime = randomTime;
			isStand = !isStand;
		}
		if (isStand){
			currentAnim = GetComponent<Animation>()[twoHandShootingClip.name];
			currentAnim.speed = 1.2f;
			transform.LookAt(player.transform.position);
			GetComponent<Animation>().CrossFade(twoHandShootingClip.name);
			muzzleFire.SetActive(true);
			// At healthDFactor 1, a 5 s standing phase passes about 5 in total to TakeDamage.
			playerHealth.TakeDamage(Time.deltaTime* healthDFactor);
		}else{
			transform.LookAt(player.transform.position);
			GetComponent<Animation>().CrossFade(downForwardClip.name);
			muzzleFire.SetActive(false);
		}
	
		
	}



	
}
