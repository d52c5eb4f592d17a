/*
 * A waypoint that one AI can hold at a time: GetNextTarget draws one random neighbour and returns
 * it only if it is free, otherwise null with no second draw.
 */
using UnityEngine;
using System;

public class IntelligentTargetPoint : MonoBehaviour {

	public Transform[] nextTargets;
	public float stayTime;
	public Boolean isOccupied;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	public Transform GetNextTarget(){
		if(nextTargets.Length > 0) {
			int index = UnityEngine.Random.Range(0,nextTargets.Length);
			if(!nextTargets[index].GetComponent<IntelligentTargetPoint>().isOccupied){
				FindStayTime(index);
				return nextTargets[index];
			}
			return null;
		}
		return null;
		
	}

	void FindStayTime(int index){
		// Rerolls only when stayTime is above zero, and it rerolls this point's own stayTime, not
		// the chosen neighbour's. The integer Random.Range excludes its top value, so every branch
		// gives 4 to 7.
		if(stayTime > 0){
			if(nextTargets[index].gameObject.name == "Ground"){
				stayTime = UnityEngine.Random.Range(4,8);
			}else if(nextTargets[index].gameObject.name == "Top"){
				stayTime = UnityEngine.Random.Range(4,8);
			}else{
				stayTime = UnityEngine.Random.Range(4,8);
			}
		}
	}



}
