/*
 * Runs a soldier that never leaves its placed spot. It plays a randomly chosen idle clip until the
 * player has fired ("FirstFire" is 1) and the soldier lies inside an attack region. Inside the
 * region it alternates between standing to fire and ducking, on random timers. Only one bullet
 * exists at a time, handed between spawning and flight by isBulletIns and isBulletAnimate. On
 * death the soldier is detached from its parent and does nothing more.
 */
using UnityEngine;

public class MarineRifleAI_VM : MonoBehaviour 
{
    private AnimationClip fireStandingClip;
    private AnimationClip runClip;
    private AnimationClip dieOnBelt;
    private AnimationClip dieBackward;
    private AnimationClip dieKnockedForward;
    private AnimationClip dieKnockedBackward;
    private AnimationClip jumpClip;
    private AnimationClip idleClip;
    private AnimationClip lookingAroundClip;
    private AnimationClip defaultAnimation;
    private AnimationClip casualWalkClip;
    private AnimationClip downForwardClip;
    private AnimationClip recoverDownForwardClip;
    private AnimationClip knockedBackwardClip;
    private AnimationClip downBackwardClip;
    private AnimationClip recoverKnockedBackwardClip;
    private AnimationClip climbingLadderUp;
    private AnimationClip climbingLadderDown;

    private GameObject player;
    private PlayerHealth playerHealth;
    public GameObject bullet;
    public GameObject firePoint;
    
    private GameObject currentBullet;
    private bool isBulletAnimate = false;

    public float bulletSpeed = 200.0f;
    private bool isBulletIns = true;

    private EnemyHealthController marineHealth;
    public float healthDFactor = 1.0f;
    
    public Transform AttackRegionStart;
    public Transform AttackRegionEnd;
   
    /// <summary>
    /// True while the soldier stands and fires, false while it ducks. It starts true, but the first
    /// AttackPlayer call flips it.
    /// </summary>
    private bool isStand = true;
    private float hideWaitTime;
  


	void Start () 
	{
	
        LoadAnimationClips();

        player = GameObject.Find("First Person Controls");
        marineHealth = this.gameObject.GetComponent<EnemyHealthController>();
        playerHealth = player.GetComponent<PlayerHealth>();
        // Random.Range(0, 2) returns 0 or 1, so each idle clip has an even chance for the
        // soldier's lifetime.
        if (Random.Range(0, 2) == 1)
            defaultAnimation = idleClip;
        else
            defaultAnimation = lookingAroundClip;

	}

	void Update()
	{
        // Setting the parent to null stops the soldier following its parent's movement once dead.
        // Nothing else runs after that.
        if (marineHealth.currentHealth <= 0)
        {
        	transform.parent = null;
            return;
        }
        // The collider is on while firing and off while ducking. Other clips leave it as it was.
        if (GetComponent<Animation>().IsPlaying(fireStandingClip.name))
            GetComponent<Collider>().enabled = true;
        else if (GetComponent<Animation>().IsPlaying(downForwardClip.name))
            GetComponent<Collider>().enabled = false;
        // Each axis is tested on its own, and either one lying strictly between the region's
        // coordinates is enough. For example, with a start z of 10 and an end z of 20, a soldier
        // at z 15 attacks. If the start coordinate exceeds the end on an axis, that axis never
        // passes.
        if ((transform.position.z > AttackRegionStart.position.z && transform.position.z < AttackRegionEnd.position.z && PlayerPrefs.GetInt("FirstFire", 0) == 1) 
                || (transform.position.x > AttackRegionStart.position.x && transform.position.x < AttackRegionEnd.position.x && PlayerPrefs.GetInt("FirstFire", 0) == 1))
            AttackPlayer();
        else
        {
            // Outside the region, or before the player has fired, the soldier keeps facing the
            // player.
            GetComponent<Animation>().CrossFade(defaultAnimation.name);
            transform.LookAt(player.transform.position);
            return;
        }
	}

	void LoadAnimationClips ()
	{
		fireStandingClip = GetComponent<Animation>().GetClip("Fire_standing");
		runClip = GetComponent<Animation>().GetClip("Run");
		dieOnBelt = GetComponent<Animation>().GetClip("Daying_on_belt");
		dieKnockedForward = GetComponent<Animation>().GetClip("Die_knocked_forward");
		dieKnockedBackward = GetComponent<Animation>().GetClip("Die_knocked_backward");
		dieBackward = GetComponent<Animation>().GetClip("Daying_on_back");
		jumpClip = GetComponent<Animation>().GetClip("Jump");
		idleClip = GetComponent<Animation>().GetClip("IDLE");
		lookingAroundClip = GetComponent<Animation>().GetClip("Pointing_standing");
        casualWalkClip = GetComponent<Animation>().GetClip("Walking");
		downForwardClip = GetComponent<Animation>().GetClip("Down_forward");
		recoverDownForwardClip = GetComponent<Animation>().GetClip("Recover_from_knocked_forward");
		knockedBackwardClip = GetComponent<Animation>().GetClip("Down_back");
		downBackwardClip = GetComponent<Animation>().GetClip("Down_back");
		recoverKnockedBackwardClip = GetComponent<Animation>().GetClip("Recover_from_knocked_backward");
		climbingLadderUp = GetComponent<Animation>().GetClip("Climbing_ladder_up");
		climbingLadderDown = GetComponent<Animation>().GetClip("Climbing_ladder_down");
	}

	void AttackPlayer()
	{
        // hideWaitTime counts down the time left in the current phase. It starts
        // at 0, so the first call toggles at once and the soldier ducks first. Integer
        // Random.Range excludes the maximum, giving 2–6 when switching to ducking and 3–7 when
        // switching to standing.
        hideWaitTime -= Time.deltaTime;
        if (hideWaitTime < 0)
        {
            int nextWait;
            if (isStand)
                nextWait = Random.Range(2, 7);
            else
                nextWait = Random.Range(3, 8);
            hideWaitTime = nextWait;
            isStand = !isStand;
        }
        // Only the standing phase fires, moves the bullet and deals damage.
        if (isStand)
        {
            transform.LookAt(player.transform.position);
            GetComponent<Animation>().CrossFade(fireStandingClip.name);
            if (isBulletIns)
            {
                currentBullet = (GameObject)Instantiate(bullet, firePoint.transform.position, firePoint.transform.rotation);
                isBulletIns = false;
                isBulletAnimate = true;
            }
            if (isBulletAnimate)
                BulletAnimate();
            playerHealth.TakeDamage(Time.deltaTime * healthDFactor);
        }
        else
        {
            // While ducking the soldier still turns to the player, but no damage is dealt and any
            // bullet in flight stays where it is until the soldier stands again.
            transform.LookAt(player.transform.position);
            GetComponent<Animation>().CrossFade(downForwardClip.name);
        }
	
	}

    /// <summary>
    /// Moves the bullet toward the player's current position at bulletSpeed. Once it arrives or has
    /// been removed, the flags reset so a new bullet spawns on the next standing frame.
    /// </summary>
    void BulletAnimate()
    {
        if (!currentBullet)
        {
            isBulletIns = true;
            isBulletAnimate = false;
        }
        else
        {
            currentBullet.transform.position = Vector3.MoveTowards(currentBullet.transform.position, player.transform.position, bulletSpeed * Time.deltaTime);
            if (currentBullet.transform.position == player.transform.position)
            {
                Destroy(currentBullet);
                isBulletIns = true;
                isBulletAnimate = false;
            }
        }
    }

	
}
