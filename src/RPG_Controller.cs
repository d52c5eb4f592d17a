/*
 * Fires on the space key or when the stored isFire preference is 1. It triggers the Fire animation
 * and asks FPSController for a hit. If the hit collider is tagged Enemy, it zeroes that enemy's
 * health and spawns a rocket. The rocket then moves each frame toward the hit point, and on
 * arrival it plays the enemy's death animation, spawns an explosion and destroys the rocket a
 * second later. Shots are at least 0.15 s apart, and none start while a rocket is in flight.
 */
using UnityEngine;

public class RPG_Controller : MonoBehaviour
{

    public float rocketSpeed = 10f;
    private Animator animator;
    public GameObject rocket;
    public GameObject currentRocket;
    public Transform rocketRotation;
    public Transform firePoint;
    public Transform enemyPoint;
    private bool isRocketIns;
    private bool isRocketAnimate;
    public GameObject Explosion;
    private FPSController fpsController;

    private float timeBetweenShots;


    private void Start()
    {
        animator = gameObject.GetComponent<Animator>();
        fpsController = Camera.main.GetComponent<FPSController>();


    }

    void Update()
    {
        if (PlayerPrefs.GetInt("isFire") == 1 || Input.GetKey(KeyCode.Space))
        {

            if (!isRocketAnimate)
            {
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Fire"))
                {
                    if (Time.time > timeBetweenShots)
                    {
                        animator.SetTrigger("Fire");
                        // Clears the stored request so one request fires one shot.
                        PlayerPrefs.SetInt("isFire", 0);
                        fpsController.OnColliderHit();
                        timeBetweenShots = Time.time + .15f;


                        if (fpsController.bulletHit.collider && fpsController.bulletHit.collider.tag.Contains("Enemy"))
                        {
                            fpsController.bulletHit.collider.gameObject.GetComponent<EnemyHealthController>().currentHealth = 0;


                            isRocketIns = true;

                        }
                    }
                }
            }
        }
        if (isRocketIns)
        {
            currentRocket = (GameObject)Instantiate(rocket, firePoint.position, rocketRotation.transform.rotation);
            isRocketIns = false;
            isRocketAnimate = true;
        }
        if (isRocketAnimate)
        {
            RocketAnimate();
        }
    }

    private void RocketAnimate()
    {
        if (!currentRocket)
        {
            isRocketAnimate = false;
            return;
        }
        // The target is bulletHit.point, read again every frame rather than copied at launch.
        currentRocket.transform.position = Vector3.MoveTowards(currentRocket.transform.position, fpsController.bulletHit.point, rocketSpeed * Time.deltaTime);
        // Exact equality works because MoveTowards returns the target itself once it is within one
        // step.
        if (currentRocket.transform.position == fpsController.bulletHit.point)
        {
            fpsController.bulletHit.collider.gameObject.GetComponent<EnemyHealthController>().DeathAnimation();
            if (Explosion)
            {
                Instantiate(Explosion, fpsController.bulletHit.point, Quaternion.identity);
            }
            if (currentRocket)
            {
                Destroy(currentRocket, 1);

            }
            isRocketAnimate = false;

        }
    }
}
