using UnityEngine;

public class AutoDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {}
    public float maxTime = 5.0f;
    private float timer;
    // Update is called once per frame
	void Update ()
    {
        // The object is destroyed on the first frame after maxTime seconds.
        timer += Time.deltaTime;
        if(timer > maxTime)
        {
            Destroy(gameObject);
        }
	}
}
