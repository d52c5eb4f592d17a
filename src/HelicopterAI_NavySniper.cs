/*
 * Flies the object along wayPoints at speed units per second, wrapping back to the first point
 * after the last, and spawns one Enemy1 at InsPoint1 per lap once the target index reaches 3.
 */
using UnityEngine;

public class HelicopterAI_NavySniper : MonoBehaviour {
	
	public Transform[] wayPoints;
	public float speed = 10;
	public int currentWayPoint;
	public GameObject Enemy1;
	public GameObject Enemy2;
	public GameObject Enemy3;
	public Transform InsPoint1;
	public Transform InsPoint2;
	public Transform InsPoint3;
	/// <summary>
	/// Re-armed at each wrap, so Enemy1 spawns only once per lap.
	/// </summary>
	bool isEnemyInstantiate = true;

	// Use this for initialization
	void Start () {
		currentWayPoint = 0;
		transform.position = wayPoints[0].position;
	}
	
	// Update is called once per frame
	void Update () {

		if(currentWayPoint == 1){
			speed = 5;
		}

		if(currentWayPoint == 3 && isEnemyInstantiate ){
			speed = 5;
			Instantiate(Enemy1, InsPoint1.position,Quaternion.identity);
			isEnemyInstantiate = false;
		}

		if(currentWayPoint > 2){
			speed = 5;
		}

		transform.position = Vector3.MoveTowards(transform.position,wayPoints[currentWayPoint].position , speed*Time.deltaTime);
		// MoveTowards stops exactly on the target, so this equality holds on arrival.
		if(transform.position == wayPoints[currentWayPoint].position){
			currentWayPoint++;
			if(currentWayPoint >= wayPoints.Length) {
				currentWayPoint = 0;
				isEnemyInstantiate = true;
				transform.position = wayPoints[currentWayPoint].position ;
			}
		}


	}
}
