/*
 * Spins around Y at speed degrees per second and stops once the summed angle reaches 90 either
 * way.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float speed;

    public float angle;


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (Mathf.Abs(angle) < 90)
        {

            transform.Rotate(0, speed * Time.deltaTime, 0);
            angle += speed * Time.deltaTime;
        }
    }
}
