/*
 * Drives an enemy that patrols waypoint objects, chases the player while a TriggerEnter relay
 * reports the player in range, and throws savate prefabs. Each frame, Update takes its speed from
 * the animator's isAttacking flag, moves toward the player or the current waypoint, and throws
 * after every 2 s of chasing or at each waypoint reached. isAttacking is set here and cleared only
 * through notAttacking, and while it is set the enemy stands still. When its own "Vie" stat falls
 * to zero, the enemy hands its Score and Yeah to the player, fades out, and destroys its parent
 * object. If the player is within 20 units, that destruction waits for the death sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using System;
using UnityEngine.UIElements;
using Unity.Mathematics;
using Random = System.Random;
using DG.Tweening;

public class EnemyMove : MonoBehaviour, IDamageable
{
    public float speed;
    float currentSpeed;

    public GameObject[] targets;

    /// <summary>
    /// This flag is set and cleared by TriggerEnter on a separate trigger collider.
    /// </summary>
    public bool playerInTrigger;
    public float timeInTrigger;

    public int contactStrength;

    float timeInContact;

    /// <summary>
    /// Indexes targets and wraps modulo nbTarget, so targets must hold at least one object.
    /// </summary>
    int currentTarget;
    int nbTarget;

    public Vector2 playerPos = Vector2.zero;
    public GameObject spawnSavateTargetLeft;
    public GameObject spawnSavateTargetRight;
    public GameObject savatePrefab;

    public Animator animator;

    private Vector2 last_position;

    public Rigidbody2D rb;

    private bool m_FacingRight = true;

    private StatHolder statHolder;

    public int speedSavate = 10;

    Random random = new Random();

    private PlayerController playerController;

    private bool dead = false;

    public AudioSource soundEffect;
    public AudioSource rattledeath;

    /// <summary>
    /// True when the player is within 20 units. It gates the throw sound and the death sound.
    /// </summary>
    bool inrangeofsound = false;

    public void GetDamage(int numDamages)
    {
        statHolder.IncrementStat(-1f * numDamages, "Vie");
    }

    // Start is called before the first frame update
    void Start()
    {
        nbTarget = targets.Length;
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        last_position = transform.position;
        statHolder = GetComponent<StatHolder>();
        // Needs an object named "Player" with a PlayerController in its children.
        playerController = GameObject.Find("Player").GetComponentInChildren<PlayerController>();

    }

    // Update is called once per frame
    void Update()
    {
        // Reading the position from playerController every frame overwrites whatever TriggerEnter
        // stored in playerPos.
        playerPos = playerController.transform.position;
        Vector2 position = transform.position;

        float distanceToPlayer = Vector2.Distance(playerPos, position);

        inrangeofsound = distanceToPlayer < 20;

        currentSpeed = speed;

        animator.SetFloat("Speed", speed);

        if (animator.GetBool("isAttacking"))
        {
            animator.SetFloat("Speed", 0.0f);
            currentSpeed = 0;
        }
        else
        {
            animator.SetFloat("Speed", speed);
            currentSpeed = speed;
        }

        if (playerInTrigger)
        {
            // Chase time accumulates here. Each time it passes 2 s, a throw fires and the timer
            // resets.
            timeInTrigger += Time.deltaTime;
            Vector2 direction = playerPos - position;
            transform.Translate(direction.normalized * currentSpeed * Time.deltaTime);
            if (timeInTrigger > 2)
            {
                timeInTrigger = 0;
                animator.SetBool("isAttacking", true);
                // direction is not normalized, so the throw force grows with distance. At 4 units
                // the force is 150*4 = 600.
                if (!dead)
                    lancerSavate(direction);
            }

            // Retournement du rat si il va à droite
            direction.y = 0;
            // The sprite is flipped when moving right, and the same flag picks which spawn point
            // the throw uses.
            m_FacingRight = direction.x > 0;
            gameObject.GetComponent<SpriteRenderer>().flipX = m_FacingRight;
        }
        else
        {
            // Resetting here makes each new chase wait the full 2 s before its first throw.
            timeInTrigger = 0;
            Vector2 target = targets[currentTarget].transform.position;

            Vector2 direction = target - position;
            transform.Translate(currentSpeed * Time.deltaTime * direction.normalized);

            // Within 0.3 units of a waypoint, the enemy throws and advances. With 3 targets the
            // index runs 0, 1, 2, 0.
            if (Vector2.Distance(target, transform.position) < 0.3f)
            {
                animator.SetBool("isAttacking", true);
                if (!dead)
                    lancerSavate();
                currentTarget = (currentTarget + 1) % nbTarget;
            }

            if (!animator.GetBool("isAttacking")) // Pour ne pas pouvoir changer de sens quand il attaque
            {
                // Retournement du rat si il va à droite
                m_FacingRight = direction.x > 0;
                gameObject.GetComponent<SpriteRenderer>().flipX = m_FacingRight;
            }
        }
        
        // The dead flag makes the reward transfer happen once. Throws and contact damage also
        // check it.
        if (statHolder.GetInstance("Vie").valeurActuel <= 0 && !dead)
        {
            dead = true;
            playerController.statHolder.IncrementStat(statHolder.GetInstance("Score").valeurActuel, "Score");
            playerController.statHolder.IncrementStat(statHolder.GetInstance("Yeah").valeurActuel, "Yeah");
            StartCoroutine(Death());
        }

        last_position = position;


    }

    public IEnumerator Death()
    {
        // The sprite fade and the shrink both take 0.2 s, and the 0.3 s wait lets them finish.
        gameObject.GetComponent<SpriteRenderer>().DOFade(0, 0.2f);
        gameObject.GetComponentInChildren<RectTransform>().DOScale(0, 0.2f);
        yield return new WaitForSeconds(0.3f);

        
        if (inrangeofsound)
        {
            StartCoroutine(DestroyWithSound());
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            // Destroys the parent object, which removes this enemy along with it.
            Destroy(gameObject.transform.parent.gameObject);
        }
        
    }

    IEnumerator DestroyWithSound()
    {
        rattledeath.pitch = UnityEngine.Random.value * 0.4f + 0.8f;
        rattledeath.Play();
        // The enemy is hidden and loses its collider immediately, then stays alive only until the
        // clip ends.
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        yield return new WaitForSeconds(rattledeath.clip.length);
        Destroy(gameObject.transform.parent.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.GetComponent<PlayerController>() != null)
        {
            // Starting the timer at 1 instead of 0 makes the first contact hit land after about 1
            // s of staying rather than 2.
            timeInContact = 1;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        PlayerController player = collision.gameObject.GetComponent<PlayerController>();
        if (player != null)
        {
            // While the player stays in contact, a hit lands each time the timer passes 2 s.
            if(timeInContact > 2)
            {
                timeInContact = 0;
                if(!dead)
                    player?.TakeDamage(contactStrength);
            }
            timeInContact += Time.deltaTime;
        }
    }

    public void lancerSavate()
    {
        if (inrangeofsound)
        {
            soundEffect.pitch = UnityEngine.Random.value * 0.2f + 0.9f;
            soundEffect.Play();
            Debug.Log(Vector2.Distance(playerPos, gameObject.transform.position));
        }

        GameObject savate = Instantiate(savatePrefab);
        // random.Next(0,100) gives 0–99, and multiplying by π/200 gives an upward angle from 0 to
        // about 89°. For example, 50 becomes π/4, which is 45°.
        float angle = random.Next(0, 100) * Mathf.PI / 200;
        Vector2 direction = Vector2.zero;
        if (m_FacingRight)
        {
            savate.transform.position = spawnSavateTargetRight.transform.position;
            direction = new Vector2(speedSavate * math.cos(angle), speedSavate * math.sin(angle));
        }
        else
        {
            savate.transform.position = spawnSavateTargetLeft.transform.position;
            // Facing left mirrors the x component, so the savate arcs up and to the left.
            direction = new Vector2(-speedSavate * math.cos(angle), speedSavate * math.sin(angle));
        }

        // The force magnitude is 50*speedSavate, which is 500 with the default of 10.
        savate.GetComponent<Rigidbody2D>().AddForce(50*direction);
    }

    public void lancerSavate(Vector2 direction)
    {
        if (inrangeofsound)
        {
            soundEffect.pitch = UnityEngine.Random.value * 0.2f + 0.9f;
            soundEffect.Play();
            Debug.Log(Vector2.Distance(playerPos, gameObject.transform.position));
        }

        GameObject savate = Instantiate(savatePrefab);
        // The spawn side follows m_FacingRight as last set in Update.
        savate.transform.position = m_FacingRight ? spawnSavateTargetRight.transform.position : spawnSavateTargetLeft.transform.position;
        savate.GetComponent<Rigidbody2D>().AddForce(150* direction);
    }

    public void notAttacking()
    {
        animator.SetBool("isAttacking", false);
    }
}
