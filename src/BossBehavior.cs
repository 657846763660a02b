/*
 * Runs a boss fight whose health is the "Vie" stat on a StatHolder found on a parent object. Start
 * subscribes Death to that stat reaching zero and Touched to each change, then starts the endless
 * Attack loop. Each frame, Update turns the sprite toward the player, feeds the agent's velocity
 * to the animator, and sets isActivated and the agent's target from the player's x position.
 * Attack reads isActivated and, every two seconds, starts one of two volley coroutines that spawn
 * bullets, move them, shrink them and destroy them. Death scores the remaining time and tears down
 * the canvas, the player and the boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;

public class BossBehavior : MonoBehaviour, IDamageable
{
    StatHolder holderToRepresent;
    public PlayerController player;
    public NavMeshAgent agent;
    Animator anim;
    public Transform target;
    public Transform centralPoint;
    public Transform shootStartLeft;
    public Transform shootStartRight;
    public GameObject bulletPrefab;


    Coroutine attackCoroutine;

    bool isActivated;

    bool flip = false;

    public Canvas statCanvas;

    public LevelCompletedScreen levelCompletedScreen;

    public int time_multiplier;

    public AudioSource attackboss;
    public AudioSource hitBoss;

    /// <summary>
    /// Damage arrives as a positive count and is applied as a negative increment, so 3 damage adds
    /// -3 to "Vie".
    /// </summary>
    public void GetDamage(int numDamages)
    {
        holderToRepresent.IncrementStat(-1f * numDamages, "Vie");
    }

    // Start is called before the first frame update
    void Start()
    {
        holderToRepresent = GetComponentInParent<StatHolder>();
        holderToRepresent.GetInstance("Vie").onZero += Death;
        // Touched runs on every onModify of "Vie", and plays the red flash and hit sound each
        // time.
        holderToRepresent.GetInstance("Vie").onModify += Touched;
        anim = GetComponent<Animator>();
        // The handle is kept so that Death can stop this exact loop.
        attackCoroutine = StartCoroutine(Attack());
    }

    void Death()
    {
        // Death unsubscribes itself first, so a later zero event cannot run the teardown a second
        // time.
        holderToRepresent.GetInstance("Vie").onZero -= Death;
        // Stopping the loop prevents a new volley from starting during teardown.
        StopCoroutine(attackCoroutine);
        Destroy(statCanvas.gameObject);
        // The score is the remaining time truncated to an int, then scaled. For example, 42.7 s
        // with a multiplier of 10 gives 420.
        player.AddScore((int)player.timeRemaining*time_multiplier);
        levelCompletedScreen.Setup();
        Destroy(player.gameObject);
        Destroy(gameObject);
    }

    void Touched()
    {
        GetComponent<SpriteRenderer>().DOBlendableColor(Color.red, 0.3f).SetEase(Ease.InOutSine).SetInverted(true);
        hitBoss.Play();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 rel = player.transform.position - transform.position;
        // flip is true when the player is to the left. Attack1 uses the same flag to choose the
        // left muzzle.
        flip = rel.x < 0;

        GetComponent<SpriteRenderer>().flipX = flip;


        anim.SetFloat("speed", Mathf.Abs(agent.velocity.x));
        anim.SetFloat("speedZ", Mathf.Abs(agent.velocity.z));

        // While the player is left of x 170, the fight is idle: the target is parked at (180, 17),
        // the health canvas is hidden, and Attack only polls.
        if (player.transform.position.x < 170f)
        {
            target.position = new Vector3(180f, 17f, 0f);
            isActivated = false;
            statCanvas.enabled = false;
        }
        else
        {
            // The target is the player reflected through centralPoint, which is 2*center - player.
            // For example, center (200,20) and player (190,18) give (210,22), which keeps the boss
            // on the opposite side.
            Vector2 relativePosition = centralPoint.position - player.transform.position;
            target.position = new Vector3(player.transform.position.x + 2 * relativePosition.x, player.transform.position.y + 2*relativePosition.y, 0);
            isActivated = true;
            statCanvas.enabled = true;
        }
    }

    IEnumerator Attack()
    {
        while (true)
        {
            if (isActivated)
            {
                // Each attack sound gets a random pitch between 0.8 and 1.2.
                attackboss.pitch = Random.value * 0.4f + 0.8f;
                attackboss.Play();
                anim.SetBool("isAttacking", true);
                // About 75% of volleys are a single aimed shot, and the rest are a six-way ring.
                if (Random.Range(0f, 1f) < 0.75f)
                {
                    StartCoroutine(Attack1());
                }
                else
                {
                    StartCoroutine(Attack2());
                }
                // Both volleys last 1.7 s (1.5 s of flight plus a 0.2 s shrink), so the 2 s gap
                // keeps them from overlapping.
                yield return new WaitForSeconds(2f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    IEnumerator Attack1()
    {
        // The later null checks use Unity's destroyed-object null, which catches a bullet that
        // removed itself on hitting the player partway through.
        GameObject note = Instantiate(bulletPrefab);
        if (flip) {
            note.transform.position = shootStartLeft.position;
        }
        else
        {
            note.transform.position = shootStartRight.position;
        }

        if (note != null)
        {
            // The aim is where the player stood at launch, one unit higher. The bullet does not
            // home in.
            note.transform.DOMove(new Vector2(player.transform.position.x, player.transform.position.y + 1), 1.5f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(0.2f);
            // isAttacking is cleared after 0.2 s. The remaining 1.3 s completes the 1.5 s flight.
            anim.SetBool("isAttacking", false);
            yield return new WaitForSeconds(1.3f);
        }

        if (note != null)
        {
            note.transform.DOScale(0, 0.2f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(0.2f);
        }

        if (note != null)
        {
            Destroy(note);
        }

        StopCoroutine(Attack1());
    }

    IEnumerator Attack2()
    {
        GameObject[] noteList = new GameObject[6];
        for(int i = 0; i < 6; i++)
        {
            GameObject note = Instantiate(bulletPrefab);
            note.transform.position = transform.position;
            // The angles i*π/3 give 0°, 60°, …, 300°, so each of the six bullets ends 10 units
            // from the boss's position at spawn.
            note.transform.DOMove(new Vector2(transform.position.x + 10*Mathf.Cos(i*Mathf.PI/3), transform.position.y + 10 * Mathf.Sin(i * Mathf.PI / 3)), 1.5f).SetEase(Ease.Linear);
            noteList[i] = note;
        }

        yield return new WaitForSeconds(0.2f);
        anim.SetBool("isAttacking", false);
        yield return new WaitForSeconds(1.3f);

        // Bullets already destroyed in flight are skipped here and in the destroy pass.
        for(int i = 0; i <6; i++)
        {
            if (noteList[i] != null)
                noteList[i].transform.DOScale(0, 0.2f).SetEase(Ease.Linear);
        }

        yield return new WaitForSeconds(0.2f);

        for(int i = 0; i <6; i++)
        {
            if (noteList[i] != null)
            {
                Destroy(noteList[i]);
            }
        }

        StopCoroutine(Attack2());
    }


}
