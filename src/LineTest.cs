using UnityEngine;

public class LineTest : MonoBehaviour {

	LineRenderer lineRenderer;
	float counter;
	float dist;

	public Transform origin;
	public Transform destination;

	float lineDrawSpeed = 6f;
	
	// Use this for initialization
	void Start () {
		lineRenderer = GetComponent<LineRenderer>();
		lineRenderer.SetPosition(0,origin.position);
		lineRenderer.SetWidth(0.45f,0.45f);

		dist = Vector3.Distance(origin.position, destination.position);
	}
	
	// Update is called once per frame
	void Update () {
		if(counter < 1){
			// Advances a fixed 0.1/6 ≈ 0.0167 per frame, so the drawing speed depends on frame
			// rate.
			counter += 0.1f/lineDrawSpeed;
			// Lerp clamps counter to 0..1, so x = dist * counter. Full length is reached after
			// about 60 frames.
			float x = Mathf.Lerp(0,dist,counter);
			Vector3 pointA = origin.position;
			Vector3 pointB = destination.position;

			// Origin plus x along the unit direction. Coincident points give a zero direction, and
			// the line stays at the origin.
			Vector3 pointAlongLine = x*Vector3.Normalize(pointB-pointA)+pointA;
			lineRenderer.SetPosition(1,pointAlongLine);
		}
	}

	// Called by FPSController on a missed shot: the line is drawn again from its origin.
	public void Shoot () {
		counter = 0;
		lineRenderer.SetPosition(0,origin.position);
		lineRenderer.SetPosition(1,origin.position);
	}
}
