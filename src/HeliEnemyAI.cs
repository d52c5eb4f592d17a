/*
 * Drives a soldier that falls by Rigidbody until it touches a collider named "Terrain". It then
 * becomes kinematic, hides its parachute and runs to targetPos. Once it stands exactly there, it
 * faces the player, plays the firing clip, flies one bullet at a time toward the player and drains
 * player health every frame. All behaviour stops once EnemyHealthController.currentHealth reaches
 * 0.
 */
using UnityEngine;

public class HeliEnemyAI : MonoBehaviour {

	/// <summary>
	/// Filled by name from the Animation component. A clip missing from that component stays null,
	/// and reading its name throws.
	/// </summary>
	private AnimationClip fireStandingClip, runClip, dieOnBelt, dieBackward, dieKnockedForward, dieKnockedBackward, 
						  jumpClip, idleClip, lookingAroundClip, casualWalkClip, downForwardClip,
						  recoverDownForwardClip, knockedBackwardClip, downBackwardClip, recoverKnockedBackwardClip,
						  climbingLadderUp, climbingLadderDown;
	private AnimationClip defaultAnimation;

	public GameObject parachute;

	private GameObject player;
	private PlayerHealth playerHealth;

	public GameObject bullet;
	public GameObject firePoint;
	private GameObject currentBullet;
	private bool isBulletAnimate;
	private EnemyHealthController marineHealth;
	public Transform targetPos;

	private bool isGround;
	public float speed = 5.0f;
	public float bulletSpeed = 200.0f;
	private bool isBulletIns = true;
	public float healthDFactor = 1.0f;

	private void Start () {
	
		LoadAnimationClips ();

		// An object named "First Person Controls" with a PlayerHealth must exist when this starts.
		player = GameObject.Find ("First Person Controls");
		marineHealth = gameObject.GetComponent<EnemyHealthController>();
		playerHealth = player.GetComponent<PlayerHealth>();
	}

	private void Update () {
		if(marineHealth.currentHealth <= 0){
			return;
		}

		if(isGround){
			// MoveTowards lands exactly on the target once the remaining distance is within one
			// step, so this equality becomes true and the soldier switches to attacking.
			if(transform.position == targetPos.position){
				AttackPlayer();
			}else{
				transform.LookAt(targetPos.position);
				GetComponent<Animation>().CrossFade(runClip.name);
				transform.position = Vector3.MoveTowards(transform.position, targetPos.position, speed * Time.deltaTime);
			}
		}

	}

	private void LoadAnimationClips(){
		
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
		downForwardClip = GetComponent<Animation>().GetClip("Down_forward");
		recoverDownForwardClip = GetComponent<Animation>().GetClip("Recover_from_knocked_forward");
		knockedBackwardClip = GetComponent<Animation>().GetClip("Down_back");
		downBackwardClip = GetComponent<Animation>().GetClip("Down_back");
		recoverKnockedBackwardClip = GetComponent<Animation>().GetClip("Recover_from_knocked_backward");
		climbingLadderUp = GetComponent<Animation>().GetClip("Climbing_ladder_up");
		climbingLadderDown = GetComponent<Animation>().GetClip("Climbing_ladder_down");
		
	}

	private void AttackPlayer(){
		transform.LookAt(player.transform.position);
		GetComponent<Animation>().CrossFade(fireStandingClip.name);
		
		// Only one bullet exists at a time. A new one is spawned only after BulletAnimate clears
		// the flags.
		if(isBulletIns){
			currentBullet = (GameObject)Instantiate(bullet, firePoint.transform.position, firePoint.transform.rotation);
			isBulletIns = false;
			isBulletAnimate = true;
		}
		if(isBulletAnimate){
			BulletAnimate();
		}
		// Damage does not depend on the bullet reaching the player: it drains deltaTime times
		// healthDFactor per frame, so 1 health per second by default.
		playerHealth.TakeDamage(Time.deltaTime * healthDFactor);
		
	}
	
	private void BulletAnimate(){
		// Unity's null test is also true for a destroyed object, so a bullet removed elsewhere
		// re-arms spawning.
		if(!currentBullet){
			isBulletIns = true;
			isBulletAnimate = false;
		}else{
			currentBullet.transform.position = Vector3.MoveTowards(
				currentBullet.transform.position, player.transform.position, bulletSpeed * Time.deltaTime);
			
			if(currentBullet.transform.position == player.transform.position){
				Destroy(currentBullet);
				isBulletIns = true;
				isBulletAnimate = false;
			}
		}
		
	}

	private void OnCollisionEnter(Collision other){

		if(other.collider.name == "Terrain"){
			print ("kinematic");
			// Kinematic stops physics from moving it, so the MoveTowards calls in Update fully
			// control its position from then on.
			GetComponent<Rigidbody>().isKinematic = true;
			parachute.SetActive(false);
			isGround = true;

		}
	}


}
