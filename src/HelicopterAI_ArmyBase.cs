/*
 * Flies a helicopter between firstPos and lastPos, starting 3 seconds after the "FirstFire"
 * preference becomes 1. At firstPos it spawns two enemies and turns 180 degrees toward lastPos. At
 * lastPos it turns back only when player health is below half and no enemies have yet been
 * spawned.
 */
using UnityEngine;

public class HelicopterAI_ArmyBase : MonoBehaviour {

	private PlayerHealth playerHealth;
	
	public Transform firstPos;
	public Transform lastPos;

	private bool isEnemyInstantiate;
	public float speed = 10.0f;
	public GameObject Enemy1;
	public GameObject Enemy2;
	public Transform InsPoint1;
	public Transform InsPoint2;

	private bool isTowardsFirst;
	private bool isTowardsLast;
	private bool isFirst = true;
	private bool ischeck;
	private float timeCheck;

	private void Start(){
		playerHealth = GameObject.Find("First Person Controls").GetComponent<PlayerHealth>();
	}
	
	private void Update () {

		// The start time is fixed once, at the first frame the preference reads 1.
		if(PlayerPrefs.GetInt("FirstFire",0) == 1 && !ischeck){
			timeCheck = Time.time + 3;
			ischeck = true;
		}

		if(PlayerPrefs.GetInt("FirstFire",0) == 0 || timeCheck > Time.time){
			return;
		}

		if(transform.position == firstPos.position){
			Instantiate(Enemy1,InsPoint1.position,Quaternion.identity);
			Instantiate(Enemy2,InsPoint2.position,Quaternion.identity);
			// This flag is never cleared here, so after the first drop the return trip at lastPos
			// no longer happens.
			isEnemyInstantiate = true;
			isTowardsFirst = false;
			isTowardsLast = true;
			transform.localEulerAngles += Vector3.up * 180;
		}else if(transform.position == lastPos.position){
			if((playerHealth.currentHealth < playerHealth.totalHealth/2) && !isEnemyInstantiate){
				transform.localEulerAngles += Vector3.up * 180;
				isTowardsFirst = true;
				isTowardsLast = false;
			}
		}else{
			// Sends a helicopter that starts between the two points toward lastPos once. A
			// helicopter that starts at firstPos drops enemies at once instead.
			if(isFirst){
				isTowardsLast = true;
				isFirst = false;
			}
		}

		if(isTowardsFirst){
			transform.position = Vector3.MoveTowards(transform.position, firstPos.position, speed * Time.deltaTime);
		}else if(isTowardsLast){
			transform.position = Vector3.MoveTowards(transform.position, lastPos.position, speed * Time.deltaTime);
		}

	}

}
