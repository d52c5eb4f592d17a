/*
 * Moves this object back and forth between two points, facing where it is heading, and destroys it
 * once the enemy is gone. Start places it on the first point, so the first Update targets the far
 * point.
 */
using UnityEngine;
using UnityEngine.AI;

public class AICarNew : MonoBehaviour
{

    public GameObject enemy;
    public Transform initialPoint;
    public Transform finalPoint;
    Vector3 destination;

    public float speed = 5.0f;

    // Start is called before the first frame update
    void Start()
    {
        transform.position = initialPoint.position;
    }


    void Update()
    {
        if (!enemy)
            Destroy(gameObject);
        
        // Within 5 units of either end the target swaps to the other end.
        if (Vector3.Distance(transform.position, initialPoint.position) < 5.0)
        {
            destination = finalPoint.position;
        }

        if (Vector3.Distance(transform.position, finalPoint.position) < 5.0)
        {
            destination = initialPoint.position;
        }
    
        // Speed is in units per second: 5 at 0.02 s per frame moves 0.1 units.
        transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
        transform.LookAt(destination);
    }
}
