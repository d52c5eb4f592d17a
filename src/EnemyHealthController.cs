/*
 * Tracks one enemy's health, shows a timed on-screen health bar, and runs the death sequence. A
 * hit is signalled by setting isShootbyPlayer, which Update consumes once: it shows the bar for 2
 * seconds, drains health and calls DeathAnimation when health reaches zero. Health is measured in
 * screen pixels so the bar can be drawn from it directly. DeathAnimation plays a sound and clip,
 * frees any target point held by the enemy's AI, disables its physics, and destroys it after 5
 * seconds, counting the kill in a static total.
 */
using UnityEngine;

public class EnemyHealthController : MonoBehaviour
{
		public bool isShootbyPlayer;
		public float maxHeath = 5f;
		public float currentHealth;
		private float healthBarShowTime;
		public GameObject bloodEffect;
		private float SW;
		private float SH;

		//Get the enemy death audioclip
		public AudioClip[] enemyDeathSound = new AudioClip[5];

		public Rect healthBarBGRect;
		public Rect healthBarSliderRect;
		public GUIStyle healthBarSlider;
		public GUIStyle healthBarBG;
		public bool isDeath;
		/// <summary>
		/// Shared by all enemies; FPSController resets it to 0 at start and compares it with its
		/// totalEnemies to end the level.
		/// </summary>
		public static int totalEnemiesKilled;
	
		//Get the guicontroller 
		private GUIController guiController;

		private void Start ()
		{
				enemyDeathSound = new AudioClip[5];
				SW = Screen.width;
				SH = Screen.height;
				// Health equals the bar's full width in pixels, so on a 1280-wide screen it is
				// 294.4. The slider starts at 0.51 SW and ends at 0.74 SW, inside the background
				// that ends at 0.75 SW.
				maxHeath = SW * 0.23f;
				currentHealth = maxHeath;
				healthBarBGRect = new Rect (SW * 0.5f, SH * 0.1f, SW * 0.25f, SW * 0.04f);
				enemyDeathSound [0] = (Resources.Load ("1-sound")) as AudioClip;
				enemyDeathSound [1] = (Resources.Load ("2-sound")) as AudioClip;
				enemyDeathSound [2] = (Resources.Load ("3-sound")) as AudioClip;
				enemyDeathSound [3] = (Resources.Load ("4-sound")) as AudioClip;
				enemyDeathSound [4] = (Resources.Load ("5-sound")) as AudioClip;
				guiController = GameObject.Find ("GUIController").GetComponent<GUIController> ();
		}

		private void Update ()
		{
				if (isShootbyPlayer) {
						healthBarShowTime = Time.time + 2;
						// The drain is scaled by deltaTime: at 0.02 s it removes 300 to 359.98. On
						// screens narrower than about 1300 pixels, one hit therefore empties the
						// bar.
						HealthDecrease (Random.Range (15000, 18000));
						// isDeath keeps this path from starting the death sequence twice.
						if (currentHealth <= 0 && (isDeath == false)) {
								DeathAnimation ();
						}
						isShootbyPlayer = false;
				} 
				// The clamp keeps the slider rect from getting a negative width.
				if (currentHealth < 0)
						currentHealth = 0;
		}
	
		private void OnGUI ()
		{
				if (healthBarShowTime > Time.time && guiController.isPause == false && guiController.isLevelFail == false && guiController.isLevelComplete == false && Application.isLoadingLevel == false) {
						GUI.Label (healthBarBGRect, string.Empty, healthBarBG);
						GUI.Label (new Rect (SW * 0.51f, SH * 0.11f, currentHealth, SW * 0.03f), string.Empty, healthBarSlider);
				}
		}
	
		private void HealthDecrease (float damageFactor)
		{
				if (currentHealth > 0) {
						currentHealth -= Time.deltaTime * damageFactor;
				}
		}

		public void DeathAnimation ()
		{
				transform.localEulerAngles += new Vector3 (0, 90, 0);
				int index = Random.Range (0, enemyDeathSound.Length);
				Camera.main.GetComponent <AudioSource> ().PlayOneShot (enemyDeathSound [index]);
				// The first matching name picks the death clip; a name that matches none plays no
				// clip.
				if (gameObject.name.Contains ("MarineGun")) {
						GetComponent <Animation> ().Play ("MG_Die_on_belt");
				} else if (gameObject.name.Contains ("MarineRifle")) {
						GetComponent <Animation> ().Play ("Daying_on_belt");
				} else if (gameObject.name.Contains ("MarineRocket")) {
						GetComponent <Animation> ().Play ("MRG_Daying_on_belt");
				}

				// Clears isOccupied on the target point this enemy held; one still waiting for a
				// free point holds none.
				if (gameObject.GetComponent<MarineRocketAI_NavySniper> ()) {
						if (gameObject.GetComponent<MarineRocketAI_NavySniper> ().currentTarget)
								gameObject.GetComponent<MarineRocketAI_NavySniper> ().currentTarget.gameObject.GetComponent<IntelligentTargetPoint> ().isOccupied = false;
						print ("MarineRocketDeath");
				} else if (gameObject.GetComponent<MarineRifleAI_NavySniper> ()) {
						if (gameObject.GetComponent<MarineRifleAI_NavySniper> ().currentTarget)
								gameObject.GetComponent<MarineRifleAI_NavySniper> ().currentTarget.gameObject.GetComponent<IntelligentTargetPoint> ().isOccupied = false;
						print ("MarineRifleDeath");
				} else if (gameObject.GetComponent<MarineRocketAI> ()) {
						if (gameObject.GetComponent<MarineRocketAI> ().currentTarget)
								gameObject.GetComponent<MarineRocketAI> ().currentTarget.gameObject.GetComponent<IntelligentTargetPoint> ().isOccupied = false;
						print ("MarineRocketDeath");
				} else if (gameObject.GetComponent<MarineRifleAI> ()) {
						if (gameObject.GetComponent<MarineRifleAI> ().currentTarget)
								gameObject.GetComponent<MarineRifleAI> ().currentTarget.gameObject.GetComponent<IntelligentTargetPoint> ().isOccupied = false;
						print ("MarineRifleDeath");
				} else if (gameObject.GetComponent<MarineGunAI> ()) {
						if (gameObject.GetComponent<MarineGunAI> ().currentTarget)
								gameObject.GetComponent<MarineGunAI> ().currentTarget.gameObject.GetComponent<IntelligentTargetPoint> ().isOccupied = false;
						print ("MarineGunDeath");
				}

				// Kinematic body and disabled collider stop falling and further raycast hits, and
				// the object lingers 5 seconds for its animation before removal.
				Instantiate (bloodEffect, gameObject.transform.position + Vector3.up * 0, Quaternion.identity);
				GetComponent<Rigidbody> ().isKinematic = true;
				GetComponent<Collider> ().enabled = false; 
				isDeath = true;
				Destroy (gameObject, 5);
				totalEnemiesKilled += 1;
		}
}
