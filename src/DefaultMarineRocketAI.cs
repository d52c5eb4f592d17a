/*
 * Drives a stationary rocket marine. It idles facing the player until the player's first shot,
 * then alternates on random timers between standing to fire and crouching down. Start caches the
 * clips from the Animation component, the player and both health components. Update checks the
 * marine's own health, switches its collider to match the playing clip, and hands control to
 * AttackPlayer. AttackPlayer spawns one rocket at a time and moves it toward the player through
 * BulletAnimate. The fields isStand, isBulletIns and isBulletAnimate carry the phase and rocket
 * state between frames.
 */
using UnityEngine;

public class DefaultMarineRocketAI : MonoBehaviour
{
		//Animation clips 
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
		private AnimationClip defaultAnimation;

		/// <summary>
		/// Units per second the rocket travels toward the player in BulletAnimate.
		/// </summary>
		public float bulletSpeed = 200;
		/// <summary>
		/// Scales the damage passed to PlayerHealth each standing frame; with 1 the amounts add up
		/// to 1 per second of standing.
		/// </summary>
		public float healthDFactor = 1;

		private GameObject player;
		private PlayerHealth playerHealth;

		public GameObject bullet;
		public GameObject firePoint;
		private GameObject currentBullet;

		/// <summary>
		/// True when no rocket is in flight and a new one may be spawned.
		/// </summary>
		private bool isBulletIns = true;
		private bool isBulletAnimate;
		private bool isStand = true;
		private EnemyHealthController marineHealth;
		private float hideWaitTime;

		private void Start ()
		{
				// Clips must be loaded before defaultAnimation is picked below, or it would get a
				// null clip.
				LoadAnimationClips ();
				player = GameObject.Find ("First Person Controls");
				marineHealth = gameObject.GetComponent<EnemyHealthController> ();
				playerHealth = player.GetComponent<PlayerHealth> ();
				// Integer Random.Range excludes the upper bound, so this is 0 or 1 with equal
				// odds.
				if (Random.Range (0, 2) == 1) {
						defaultAnimation = idleClip;
				} else {
						defaultAnimation = lookingAroundClip;
				}
		}

		private void Update ()
		{
				if (marineHealth.currentHealth <= 0)
						return;
				// The collider is on only while the firing clip plays, so player raycasts hit the
				// marine when it stands but not when it is down.
				if (GetComponent<Animation> ().IsPlaying (fireStandingClip.name)) {
						GetComponent<Collider> ().enabled = true;
				} else if (GetComponent<Animation> ().IsPlaying (downForwardClip.name)) {
						GetComponent<Collider> ().enabled = false;
				}

				// FirstFire stays 0 until the player's first shot sets it to 1.
				if (PlayerPrefs.GetInt ("FirstFire", 0) == 0) {
						GetComponent<Animation> ().CrossFade (defaultAnimation.name);
						transform.LookAt (player.transform.position);
						return;
				}
				AttackPlayer ();
		}

		private void LoadAnimationClips ()
		{
				fireStandingClip = GetComponent<Animation> ().GetClip ("MRG_Fire_squat");
				runClip = GetComponent<Animation> ().GetClip ("MRG_Run");
				dieOnBelt = GetComponent<Animation> ().GetClip ("MRG_Daying_on_belt");
				dieKnockedForward = GetComponent<Animation> ().GetClip ("MRG_Die_knocked_forward");
				dieKnockedBackward = GetComponent<Animation> ().GetClip ("MRG_Die_knocked_backward");
				dieBackward = GetComponent<Animation> ().GetClip ("MRG_Daying_on_back");
				jumpClip = GetComponent<Animation> ().GetClip ("MRG_Jump");
				idleClip = GetComponent<Animation> ().GetClip ("MRG_IDLE");
				lookingAroundClip = GetComponent<Animation> ().GetClip ("MRG_Pointing_standing");
				casualWalkClip = GetComponent<Animation> ().GetClip ("MRG_Walking");
				downForwardClip = GetComponent<Animation> ().GetClip ("MRG_Down_forward");
				recoverDownForwardClip = GetComponent<Animation> ().GetClip ("MRG_Recover_from_knocked_forward");
				knockedBackwardClip = GetComponent<Animation> ().GetClip ("MRG_Knocked_backward");
				downBackwardClip = GetComponent<Animation> ().GetClip ("MRG_Down_back");
				recoverKnockedBackwardClip = GetComponent<Animation> ().GetClip ("MRG_Recover_from_knocked_backward");
				climbingLadderUp = GetComponent<Animation> ().GetClip ("MRG_Climbing_ladder_up");
				climbingLadderDown = GetComponent<Animation> ().GetClip ("MRG_Climbing_ladder_down");
		}

		private void AttackPlayer ()
		{
				// hideWaitTime counts down the time left in the current phase: a phase set to 6
				// seconds ends after 6.
				hideWaitTime -= Time.deltaTime;
				//when hide wait time over then require stand up or hide down again.
				if (hideWaitTime < 0) {
						
						int randTime;
						// The time is drawn for the phase being entered: leaving stand gives a
						// crouch of 4 to 8 seconds, and leaving crouch gives a stand of 3 to 7.
						// Because hideWaitTime starts at 0 and isStand starts true, the first
						// frame already flips to crouching.
						if (isStand) {
								randTime = Random.Range (4, 9);
						} else {
								randTime = Random.Range (3, 8);
						}
						hideWaitTime = randTime;
						isStand = !isStand;
				}
				if (isStand) {				
						transform.LookAt (player.transform.position);
						GetComponent<Animation> ().CrossFade (fireStandingClip.name);
						if (isBulletIns == true) {
								currentBullet = (GameObject)Instantiate (bullet, firePoint.transform.position, firePoint.transform.rotation);
								isBulletIns = false;
								isBulletAnimate = true;
						}
						// BulletAnimate runs only in this standing branch, so a rocket in flight
						// stays put while the marine is crouched.
						if (isBulletAnimate) {
								BulletAnimate ();
						}
						playerHealth.TakeDamage (Time.deltaTime * healthDFactor);
				} else {
						transform.LookAt (player.transform.position);
						GetComponent<Animation> ().CrossFade (downForwardClip.name);
				}
		}
		//Animate the bullet of marine rocket launcher
		private void BulletAnimate ()
		{
				// Unity's null check also catches a rocket destroyed elsewhere, which frees the
				// slot for a new one.
				if (!currentBullet) {
						isBulletIns = true;
						isBulletAnimate = false;
						return;
				}
				currentBullet.transform.position = Vector3.MoveTowards (currentBullet.transform.position, player.transform.position, bulletSpeed * Time.deltaTime);
				// MoveTowards returns the target exactly once it is within one step, so this
				// equality becomes true on arrival.
				if (currentBullet.transform.position == player.transform.position) {
						Destroy (currentBullet);
						isBulletIns = true;
						isBulletAnimate = false;
				}
		}
}
