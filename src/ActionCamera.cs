/*
 * Once the static isHitted flag is set, detaches from its parent, circles the parent's last
 * position while facing it for five seconds, then clears the flag and destroys itself.
 */
using UnityEngine;

public class ActionCamera : MonoBehaviour
{

    public static bool isHitted = false;
    private bool isHitCheck;

    private float animTime;
    private float rotSpeed = 6f;
    private Vector3 target;



    // Use this for initialization
    void Start()
    {

    }


    void Update()
    {
        if (isHitted == true && !isHitCheck)
        {
            target = transform.parent.position;
            transform.parent = null;
            transform.position = target;
            // Offset is (2,2,0) times 5, so ten units up and ten along world X from the target.
            transform.position += (Vector3.up * 2 + Vector3.right * 2) * 5;
            isHitCheck = true;
            animTime = Time.time + 5f;

        }
        else if (isHitCheck && (Time.time < animTime))
        {

            transform.LookAt(target);
            transform.Translate(Vector3.right * rotSpeed * Time.deltaTime);
        }
        else if (isHitCheck && (Time.time >= animTime))
        {
            isHitted = false;
            Destroy(gameObject);
        }

    }
}
