/*
 * Drives the player object: FixedUpdate moves it along its facing while the game runs, each click
 * flips its heading and scores a point, and trigger contacts collect crystals, extend the road and
 * set off traps. Awake builds the first ten road parts, and each RoadTrigger passed adds one more,
 * drops the passed part after a delay and, once enough have passed, destroys the oldest. Death
 * comes from losing ground, falling below y -2 or a trap, whose short countdown shatters a ball or
 * destroys the object; the paths in Update disable the camera and ice-block followers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharController : MonoBehaviour
{
    public bool isBall;
    public bool isFireBall;
    public bool hasParticles;
    public GameObject CrystalEffect;
    public Transform rayStart;
    public LayerMask whatIsGround;
    public Transform contactPoint;
    public Distruction distruction;

    Rigidbody rb;
    GameManager gameManager;
    Road road;
    public bool isDead = false;
    public float speed = 2f;
    public float maxSpeed = 4f;
    bool walkingRight = true;
    float fallDelay = .6f;
    public FollowCam camFollow;
    FollowCam1 camFollow1;

    [Header("ForceBall")]
    public float force = 300f;
    public float radius = 5f;
    FollowIceBlock followIceBlock;
    public bool isFalling;

    [Header("Timer")]
    public float distructionDelay = .001f;
    public GameObject[] shatteredBalls;
    float countdown;
    bool explosion;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        gameManager = FindObjectOfType<GameManager>();
        road = FindObjectOfType<Road>();
        followIceBlock = FindObjectOfType<FollowIceBlock>();
        camFollow = FindObjectOfType<FollowCam>();
        camFollow1 = FindObjectOfType<FollowCam1>();
        // Road must already be found above, since ten parts are built here before the first frame.
        for (int i = 0; i < 10; i++)
        {
            road.CreateNewRoadPart();
        }
    }

    private void FixedUpdate()
    {
        // Nothing moves until GameManager sets gameStarted, so the object waits at its start
        // point.
        if (!gameManager.gameStarted)
            return;

        //object is moving
        rb.transform.position = transform.position + transform.forward * speed * Time.deltaTime;
    }

    private void Update()
    {
        // countdown falls every frame, but only the explosion flag set by a trap makes zero
        // matter; with distructionDelay .001 the explosion fires on the next frame.
        countdown -= Time.deltaTime;
        if (countdown <= 0 && explosion && isBall)
        {
            isDead = true;
            followIceBlock.enabled = false;
            camFollow.enabled = false;
            camFollow1.enabled = false;
            gameManager.camAnim.enabled = false;
           

            distruction.Explosion();
            // The shattered copy spawned by Explosion is found by its DistructedBall tag, and each
            // child piece is pushed outward from this object's position.
            GameObject brokenBalls = GameObject.FindWithTag("DistructedBall");
            for (int i = 0; i < brokenBalls.transform.childCount; i++)
            {
                Rigidbody childRb = brokenBalls.transform.GetChild(i).GetComponent<Rigidbody>();
                childRb.AddExplosionForce(force, transform.position, radius);
            } 
        }
        // A trapped object that is not a ball has no shattered version and is simply removed.
        if (countdown <= 0 && explosion && !isBall)
        {
            isDead = true;
            followIceBlock.enabled = false;
            camFollow.enabled = false;
            camFollow1.enabled = false;
            gameManager.camAnim.enabled = false;
           
            Destroy(gameObject);
        }

        //detect touch
        if (Input.GetMouseButtonDown(0) && !isDead && gameManager.gameStarted)
        {
            Switch();
        }

        //isGrounded
        if (!IsGrounded() && gameManager.gameStarted)
        {
            // Losing ground marks death and stops the followers so the object falls out of view;
            // Endgame waits for the height check below.
            isDead = true;
            followIceBlock.enabled = false;
            camFollow.enabled = false;
            camFollow1.enabled = false;
            gameManager.camAnim.enabled = false;
            if (isFireBall)
            {
                FindObjectOfType<RotateBall>().ActivateGravity();
            }
        }

        //destroy object
        if (transform.position.y < -2)
        {
            // Below y -2 Endgame is called only when isFalling is set, and the object is removed
            // one second later.
            if (isFalling)
            {
                gameManager.Endgame();
            }
            Destroy(gameObject, 1);
        }
    }

    void Switch()
    {
        if (!gameManager.gameStarted)
            return;

        // The rotation is absolute, so taps alternate the yaw between 45 and -45 degrees, each
        // scoring one point.
        walkingRight = !walkingRight;

        if (walkingRight)
        {
            // Sound plays only while no Sound key is stored.
            if (!PlayerPrefs.HasKey("Sound"))
            {
                FindObjectOfType<AudioManager>().Play("LeftWay");
            }
            gameManager.IncreaseScore(1);
            transform.rotation = Quaternion.Euler(0f, 45f, 0f);
        }
        else
        {
            gameManager.IncreaseScore(1);
             
            if (!PlayerPrefs.HasKey("Sound"))
            {
                FindObjectOfType<AudioManager>().Play("RightWay");
            }
            transform.rotation = Quaternion.Euler(0f, -45f, 0f);
        }
    }

    //check on trigger with object
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Crystal")
        {
            if (!PlayerPrefs.HasKey("Sound"))
            {
                FindObjectOfType<AudioManager>().Play("CollectCrystal");
            }
            // A crystal scores two points and also counts toward crystalScore.
            gameManager.IncreaseScore(2);
            gameManager.crystalScore++;
            
            Destroy(other.gameObject);
        }
        

        //Trigger into fallPlace
        if (other.tag == "RoadTrigger" && gameManager.gameStarted)
        {
            // Each passed trigger appends one road part and starts the fall of the part this
            // trigger belongs to.
            road.isBuilded = true;
            road.CreateNewRoadPart();
            StartCoroutine(FallDown(other.gameObject));

            // ii climbs by one per trigger up to six; once it is at least 5, every trigger also
            // destroys roads[i] and advances i, so the oldest part goes as a new one is added.
            if (road.ii <= 5)
            {
                road.ii++;
            }
            if (road.ii >= 5)
            {
                Destroy(road.roads[road.i].gameObject);
                road.i++;
            }

            // Speed grows by 0.01 per passed part and is clamped at maxSpeed; with the defaults 2
            // and 4 the cap is reached after 200 parts.
            speed += 0.01f;
            if (speed > maxSpeed)
            {
                speed = maxSpeed;
            }
        }

        if (other.tag == "Trap")
        {
            if (!PlayerPrefs.HasKey("Sound"))
            {
                FindObjectOfType<AudioManager>().Play("Trap");
            }
            GooglePlayService.IncrementAchievement(1, GPGSIds.achievement_die_through_trap);
            Animator trapAnim = other.GetComponent<Animator>();
            trapAnim.SetTrigger("TrapTrigger");
            // Only balls and objects with particles arm the countdown and call Endgame here.
            if (isBall)
            {
                countdown = distructionDelay;
                gameManager.Endgame();
                explosion = true;
            }
            if (hasParticles)
            {
                countdown = distructionDelay;
                gameManager.Endgame();
                explosion = true;
            }
        }
    }

    /// <summary>
    /// Waits fallDelay (.6 s), then makes the trigger's parent body non-kinematic so physics lets
    /// that road part drop.
    /// </summary>
    IEnumerator FallDown(GameObject roadTrigger)
    {
        //wait x seconds
        yield return new WaitForSeconds(fallDelay);
        //reset fallparent
        roadTrigger.transform.parent.GetComponent<Rigidbody>().isKinematic = false;
    }

    bool IsGrounded()
    {
        // Grounded means a 0.2-radius sphere at contactPoint touches some ground-layer collider
        // other than this object itself.
        Collider[] hitColliders = Physics.OverlapSphere(contactPoint.position, 0.2f, whatIsGround);

        for (int i = 0; i < hitColliders.Length; i++)
        {
            if (hitColliders[i].gameObject != gameObject)
            {
                return true;
            }
        }

        return false;
    }
}
