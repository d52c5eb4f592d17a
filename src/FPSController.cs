using UnityEngine;
using System.Collections;

/// <summary>
/// Player sniper: draws fire and zoom buttons, raycasts from the screen centre, flies a visible
/// bullet to enemy hits and tracks ammo and reloads.
/// </summary>
public class FPSController : MonoBehaviour
{
		//Set Target Screen width and height
		private float SW, SH;
		//This is the main GUISkin used for this game. 
		public GUISkin SniperSkin;
		//Fire button size.
		private Rect fireRect, fireRectNormal, fireRectHover;
		//Zoom button size.
		private Rect zoomRect, zoomRectNormal, zoomRectHover;
		private ParticleSystem particleSystem;
		public GameObject bulletOriginPoint;
		public float reloadTime;
		//Spot the playerGun
		public GameObject playerGun;
		//Ray for the bullethit point
		public RaycastHit bulletHit;
		//isbulletfire indicates if player fires to enemy or not
		public bool isBulletAnimate;
		//ammunitation that hits the enemy or public
		public GameObject actionBullet;
		//Explosion when bullet hits the public 
		public GameObject bulletExplode;
		//Bullet sign hole on public/wall/roof etc.
		public GameObject bulletSign;
		private GameObject currentBullet;
		//This is the number of consecutive attack made by player
		public int totalBulletsFired;
		//Having the player throw the bullets one after one instead of at machine-gun speed
		private float timeBetweenShots;
		//Find the main camera--First person controls
		private Camera mainCamera;
		//Bool value for zoom in 
		private bool isZoomIn;
		//Audioclips for sfx
		public AudioClip[] gunFireSound;
		public AudioClip[] enemyHitSound;
		public AudioClip[] enemyDeathSound;
		public AudioClip[] playerGotHitSound;
		public AudioClip metalHitSound;
		public AudioClip woodHitSound;
		public AudioClip concreteHitSound;
		public AudioClip[] gunReloadSound;
		public AudioClip sniperFire;
		//Randomly playing sfx
		private int SFXIndex;
		private GameObject guiControlGO;
		private GUIController guiControl;
		private GameObject slider;
		//bool value for the ambient sound of combat or not
		private bool isAudio;
		
		public int reloadCounter = 10;
		float frameIntervalTime = 0.4f;
		//Bullet speed of the weapon
		public float bulletSpeed = 500;
		//Set up the number of total enemies to destroy
		public int totalEnemies = 5;
		
		private void Start ()
		{
				// PlayerPrefs persist between runs, so both flags are reset each time the level
				// starts.
				PlayerPrefs.SetInt ("FirstFire", 0);
				PlayerPrefs.SetInt ("isFire", 0);
				//Set the number of enemies to destroy to zero
				EnemyHealthController.totalEnemiesKilled = 0;
				SW = Screen.width;
				SH = Screen.height;
		
				//Set the button size.
				ButtonSizeSetting ();
				//Shooting enemies
				particleSystem = gameObject.GetComponent <ParticleSystem> ();

				//Get the main camera.
				mainCamera = GameObject.Find ("Main Camera").GetComponent <Camera> ();
				//Get the GUI controller
				guiControlGO = GameObject.Find ("GUIController");
				guiControl = guiControlGO.GetComponent <GUIController> ();

				//Load the audio clips
				sniperFire = (Resources.Load ("sniperShot")) as AudioClip;
		}
	
		private void Update ()
		{
				//Playing the combat ambient sound when player first time shootings
				if (PlayerPrefs.GetInt ("FirstFire", 0) == 1 && isAudio == false) {
						GetComponent <AudioSource> ().Play ();
						GetComponent <AudioSource> ().volume = 1;
						isAudio = true;
				}
				//When player had complete the game
				if (EnemyHealthController.totalEnemiesKilled == totalEnemies) {
						// Started on every frame the kill count equals totalEnemies; the flag is
						// set 2 seconds later.
						StartCoroutine (LevelCompleteWait ());
				}
				// Once a frame here, as OnGUI runs several times per frame.
				if (isBulletAnimate) {
						BulletAnimation ();
				}
		}
	
		private void OnGUI ()
		{
				//Button size control
				HoverControl ();
		
				// Hover sizing runs before this so the buttons still resize while paused.
				if (guiControl.isPause || guiControl.isLevelComplete || guiControl.isLevelFail || Application.isLoadingLevel) {
						return;
				}
		
				//ZoomIn control display for the effect
				if (isZoomIn == true) {
						GUI.Label (new Rect (0, 0, SW, SH), string.Empty, SniperSkin.customStyles [2]);
				} else {
						// Forced each frame so leaving zoom always restores the normal field of
						// view.
						mainCamera.fieldOfView = 60;
						GUI.Label (new Rect (SW * 0.45f, SH * 0.425f, SW * 0.1f, SH * 0.15f), string.Empty, SniperSkin.customStyles [3]);
				}

				// The editor uses mouse clicks; devices test each touch against the fire rect.
				if (Application.isEditor) {
						if (GUI.Button (fireRect, string.Empty, SniperSkin.customStyles [0])) {
								//No ray from the camera when player attack, player just fire
								if (fireRect.Contains (new Vector2 (Input.mousePosition.x, SH - Input.mousePosition.y)) && GameObject.Find ("r-p-g")) {
										PlayerPrefs.SetInt ("isFire", 1);
										return;
								} else {
										// OnColliderHit must run first because BulletFire reads
										// the bulletHit it fills; 0.15 s is the least gap between
										// shots.
										if (isBulletAnimate == false && playerGun.GetComponent <Animation> ().IsPlaying ("Reload") == false && Time.time > timeBetweenShots) {
												OnColliderHit ();
												BulletFire ();
												timeBetweenShots = Time.time + 0.15f;
										}
								}
						}
				} else {
						// Called only so the fire button is drawn; touches are tested below.
						if (GUI.Button (fireRect, string.Empty, SniperSkin.customStyles [0])) {
						}
						for (int i=0; i<Input.touchCount; i++) {
								if (fireRect.Contains (new Vector2 (Input.GetTouch (i).position.x, (SH - Input.GetTouch (i).position.y))) && Input.touchCount > 0) {
										if (isBulletAnimate == false && playerGun.GetComponent <Animation> ().IsPlaying ("Reload") == false && Time.time > timeBetweenShots) {
												// While an object named r-p-g exists, firing only
												// sets isFire and skips the raycast.
												if (GameObject.Find ("r-p-g")) {
														PlayerPrefs.SetInt ("isFire", 1);
														return;
												} else {
														OnColliderHit ();
														BulletFire ();
														timeBetweenShots = Time.time + 0.15f;
												}
										}
								}
						}
				}

				//Zoom button
				if (GUI.Button (zoomRect, string.Empty, SniperSkin.customStyles [1])) {
						isZoomIn = !isZoomIn;
						if (isZoomIn) {
								mainCamera.fieldOfView = 10;
						} else {
								mainCamera.fieldOfView = 60;
						}
				}
		}
	
		private void ButtonSizeSetting ()
		{
				// Hover rects are 1% larger and shifted 1% up-left; height uses SW to keep them
				// square, e.g. 100 px normal and 110 hover at width 1000.
				fireRectNormal = new Rect (SW * 0.89f, SH * 0.8f, SW * 0.1f, SW * 0.1f);
				fireRectHover = new Rect (SW * 0.88f, SH * 0.79f, SW * 0.11f, SW * 0.11f);

				zoomRectNormal = new Rect (SW * 0.02f, SH * 0.55f, SW * 0.1f, SW * 0.1f);
				zoomRectHover = new Rect (SW * 0.01f, SH * 0.54f, SW * 0.11f, SW * 0.11f);
		}
	
		private void HoverControl ()
		{
				// GUI y runs down while input y runs up, hence SH minus the mouse y.
				if (fireRect.Contains (new Vector2 (Input.mousePosition.x, SH - Input.mousePosition.y)) && Input.GetMouseButton (0)) {
						fireRect = fireRectHover;
				} else {
						fireRect = fireRectNormal;
				}
				if (zoomRect.Contains (new Vector2 (Input.mousePosition.x, SH - Input.mousePosition.y)) && Input.GetMouseButton (0)) {
						zoomRect = zoomRectHover;
				} else {
						zoomRect = zoomRectNormal;
				}
		}
	
		//Bullet analytics
		private void BulletFire ()
		{
				//If hit the game object with the Enemy tag, then Enemy's colliding health will be changed to ZERO and then enemy will start the death animation
				if (bulletHit.collider && bulletHit.collider.tag == "Enemy") {
						// The enemy is marked dead now; its death animation waits until the bullet
						// arrives.
						bulletHit.collider.gameObject.GetComponent <EnemyHealthController> ().currentHealth = 0;
						currentBullet = (GameObject)Instantiate (actionBullet, bulletOriginPoint.transform.position, bulletOriginPoint.transform.rotation);
						isBulletAnimate = true;
						ScoreController.isScoreUpdate = true;
				} 

				// Ten shots per clip; at zero a reload starts only once reloadTime has passed.
				if (reloadCounter > 0) {
						reloadCounter--;
				} 
				if (Time.time > reloadTime && reloadCounter <= 0) {
						ReloadWeapon ();
				}
		}

		private void ReloadWeapon ()
		{
				playerGun.GetComponent <Animation> ().Play ("Reload");
				// Firing is blocked while the Reload clip plays, and the next reload is at least 4
				// seconds away.
				reloadTime = Time.time + 4;
				reloadCounter = 10;
				SFXIndex = Random.Range (0, gunReloadSound.Length);
				GetComponent <AudioSource> ().PlayOneShot (gunReloadSound [SFXIndex]);
		}

		//Animate the ammunition
		private void BulletAnimation ()
		{
				currentBullet.transform.position = Vector3.MoveTowards (currentBullet.transform.position, bulletHit.point, bulletSpeed * Time.deltaTime);
				// MoveTowards reaches the point exactly, so this equality ends the flight.
				if (currentBullet.transform.position == bulletHit.point) {
						bulletHit.collider.gameObject.GetComponent <EnemyHealthController> ().DeathAnimation ();
						isBulletAnimate = false;
						Instantiate (bulletExplode, bulletHit.point, Quaternion.Euler (transform.root.localEulerAngles + transform.root.forward * 180));

						if (bulletSign) {
								Instantiate (bulletSign, bulletHit.point, Quaternion.Euler (transform.root.localEulerAngles + transform.root.forward * 180));
						}
						Destroy (currentBullet, 2);
						// Values run 0 to 4, so the camera shakes on 2 of 5 hits, 40%.
						int shakeIndex = Random.Range (0, 5);
						if (shakeIndex >= 3) {
								ActionCamera.isHitted = true;
						}
				}
		}
		IEnumerator LevelCompleteWait ()
		{
				yield return new WaitForSeconds (2);
				guiControl.isLevelComplete = true;
		}

		//Called when player mouse drag or click event happen
		public void OnColliderHit ()
		{
				//Display the final score  With bullet counts
				totalBulletsFired += 1;
				// The first shot wakes the marines and explosions and starts the combat ambience.
				PlayerPrefs.SetInt ("FirstFire", 1);
		
				// Viewport centre, so the ray follows the crosshair.
				Ray ray = mainCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
				//when player don't use the sniper weapon as the weapon.
				if (!playerGun.GetComponent <Animator> ()) {
						playerGun.GetComponent <Animation> ().Play ("Fire");
				}
				Physics.Raycast (ray, out bulletHit);
				//When hit the enemy, then sfx will change 
				if (!bulletHit.collider || bulletHit.collider.tag != "Enemy") {
						GameObject.Find ("LineRenderer").GetComponent <LineTest>().Shoot();
						SFXIndex = Random.Range (0, gunFireSound.Length);
						GetComponent <AudioSource> ().PlayOneShot (gunFireSound [SFXIndex]);
						if (bulletHit.collider) {
								Instantiate (bulletExplode, bulletHit.point, Quaternion.Euler (transform.root.localEulerAngles + transform.root.forward * 180));
								if (bulletSign) {
										Instantiate (bulletSign, bulletHit.point, Quaternion.Euler (transform.root.localEulerAngles + transform.root.forward * 180));
								}
						}
				} else {
						GetComponent <AudioSource> ().PlayOneShot (sniperFire);
				}
		}
}
