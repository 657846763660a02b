/*
 * Drives the player each frame. It reads horizontal input and applies it as velocity on the
 * physics step, jumps when a downward raycast finds ground, fires bullets while a button is held,
 * and fires a Yeah wave when that stat is full. It also counts down the level timer. Life, Score
 * and Yeah live in the shared StatHolder and change here only through IncrementStat, so UI bound
 * to onModify follows them. Running out of time, falling below y = -5 or life reaching zero all
 * destroy the player and show the game-over screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Audio;
using TMPro;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    public float moveSpeed;
    public float jumpForce;
    /// <summary>
    /// Axis value from -1 to 1, read in Update and applied in FixedUpdate.
    /// </summary>
    private float horizontalMovement;
    public bool isJumping;
    public bool isGrounded;
    public float power = 1.0f;
    public float yeah_power = 2.0f;
    public int score;
    public PlayerTime playertime;

    public Animator animator;

    public Transform m_ShootStartPoint;
    protected Coroutine m_ShootingCoroutine;
    /// <summary>
    /// Earliest Time.time at which the next bullet may spawn. With m_FireRate 2.5, a held button
    /// fires at most once every 2.5 seconds.
    /// </summary>
    protected float m_NextShotTime;
    public float m_FireRate = 2.5f;
    protected bool m_HeldFire = false;
    public GameObject m_BulletPrefab;
    public GameObject m_YeahPrefab;

    public Rigidbody2D rb;
    private Vector3 velocity = Vector3.zero;
    public GameOverScreen gameOverScreen;
    public StatHolder statHolder;

    public bool hasHeadphones = false;
    public bool isBoosted = false;
    /// <summary>
    /// Counts overlapping megaphone boosts, so the icon hides and isBoosted clears only when the
    /// last one ends.
    /// </summary>
    private int activeBoosts = 0;


    public BoxCollider2D m_boxCollider;
    private bool m_FacingRight = true;

    public float m_GroundedRaycastDistance = 0.25f;

    public Canvas ui;

    public float totalTime ; // Total time in seconds for the level
    public float timeRemaining ;

    public AudioSource mainmusic;
    public AudioSource bossmusic;
    public AudioSource attack;
    public AudioMixer audiomixer;
    /// <summary>
    /// Set once the boss music has started, so the switch at x &gt; 170 happens a single time.
    /// </summary>
    private bool changedone;
    public AudioMixerSnapshot clair;
    public AudioMixerSnapshot etouffe;

    /// <summary>
    /// Tracks whether the muffled snapshot is in effect, so the clear snapshot is restored once,
    /// when the headphones are lost, rather than every frame.
    /// </summary>
    private bool beingetouffe;




    private void Start()
    {
        timeRemaining = totalTime;
        bossmusic.Play();
        bossmusic.Stop();
        // The clear snapshot is applied instantly, so the level starts unmuffled.
        clair.TransitionTo(0);

    }

    private void Update()
    {
        playertime.UpdateText();
        // The text is refreshed before this decrement, so it shows the previous frame's value.
        timeRemaining -= Time.deltaTime;

        if (timeRemaining <= 0)
        {
            Destroy(gameObject);
            gameOverScreen.Setup();
        }

        horizontalMovement = Input.GetAxis("Horizontal");
        Flip();
        isGrounded = IsGrounded();

        // The jump sets only vertical velocity and leaves horizontal control to FixedUpdate.
        if (Input.GetButtonDown("Jump") && IsGrounded())
        {
            rb.velocity = new Vector2(rb.velocity.x, jumpForce);
        }

        CheckFire();

        ShootYeah();

        // Falling below y = -5 counts as a death and takes the same path as running out of time.
        if (transform.position.y < -5)
        {
            Destroy(gameObject);
            gameOverScreen.Setup();

        }

        animator.SetFloat("Speed", Mathf.Abs(rb.velocity.x));



        if (transform.position.x > 170 && !changedone)
        {
            mainmusic.Stop();
            bossmusic.Play();
            changedone = true;
        }

        // While headphones are on, the mix blends to the muffled snapshot over one second. Losing
        // them blends back to clear over three seconds.
        if (hasHeadphones)
        {
            etouffe.TransitionTo(1);
            beingetouffe = true;
        }
        else
        {
            if (beingetouffe)
            {
                clair.TransitionTo(3);
                beingetouffe = false;
            }

        }

    }



    private void FixedUpdate()
    {
        // Horizontal speed is replaced on every physics step, while vertical speed is kept, so
        // gravity and jumps are not affected.
        rb.velocity = new Vector2(moveSpeed*horizontalMovement, rb.velocity.y);
    }

    /// <summary>
    /// Casts from the collider centre down half its height plus m_GroundedRaycastDistance. Only a
    /// surface within that margin below the feet on the Plateforms, Buildings or Enemies layers
    /// counts. The result also sets the animator's isGrounded flag.
    /// </summary>
    private bool IsGrounded()
    {
        Bounds bounds = m_boxCollider.bounds;
        Vector2 raycastOrigin = bounds.center;
        float raycastDistance = bounds.extents.y + m_GroundedRaycastDistance;

        RaycastHit2D raycast = Physics2D.Raycast(raycastOrigin, Vector2.down, raycastDistance, LayerMask.GetMask("Plateforms") | LayerMask.GetMask("Buildings") | LayerMask.GetMask("Enemies"));
        animator.SetBool("isGrounded", raycast.collider != null);
        return raycast.collider != null;
    }


    /// <summary>
    /// Mirrors the sprite by negating localScale.x only when input points against the current
    /// facing. Zero input keeps the facing. m_FacingRight also sets the bullet direction.
    /// </summary>
    private void Flip()
    {
        if((horizontalMovement > 0 && !m_FacingRight) || (horizontalMovement < 0 && m_FacingRight))
        {
            m_FacingRight = !m_FacingRight;

            Vector3 currScale = transform.localScale;
            currScale.x *= -1;

            transform.localScale = currScale;
        }
    }



    // auto tire
    protected IEnumerator Shoot()
    {
        // Runs every frame while the button is held. Pitch is randomised between 0.8 and 1.2 for
        // each shot.
        while (m_HeldFire)
        {
            if (Time.time >= m_NextShotTime)
            {
                attack.pitch = UnityEngine.Random.value * 0.4f + 0.8f;
                attack.Play();
                SpawnBullet();
                m_NextShotTime = Time.time + m_FireRate;
            }

            yield return null;
        }
    }

    public void CheckFire()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            // Checking the stored coroutine stops a second press from starting a parallel firing
            // loop.
            if (m_ShootingCoroutine == null)
            {
                m_HeldFire = true;
                m_ShootingCoroutine = StartCoroutine(Shoot());
            }

        }
        else if (Input.GetButtonUp("Fire1"))
        {
            m_HeldFire = false;
            StopCoroutine(m_ShootingCoroutine);
            m_ShootingCoroutine = null;

        }
    }

    public void ShootYeah()
    {
       if (Input.GetButtonDown("Fire2"))
        {
            StatInstance yeahStat = statHolder.GetInstance("Yeah");
            // The wave needs the stat at 100 or more and spends all of it; for example, 130 drops
            // by 130 to 0.
            if (yeahStat.valeurActuel >= 100) { 
                statHolder.IncrementStat(-yeahStat.valeurActuel, "Yeah");
                SpawnYeah();
            }
       }
    }

    protected void SpawnYeah()
    {
        animator.SetBool("isAttacking", true);
        // The wave spawns 35 units left of the shoot point, and through setFireDirection it always
        // travels right, whichever way the player faces.
        GameObject yeahInstance = Instantiate(m_YeahPrefab, m_ShootStartPoint.transform.position + new Vector3(-35, 0, 0), Quaternion.identity);
        yeahInstance.SetActive(true);
        yeahInstance.GetComponent<Yeahline>().setFireDirection();
        yeahInstance.GetComponent<Yeahline>().setDamage(yeah_power);
    }

    protected void SpawnBullet()
    {

        animator.SetBool("isAttacking", true);
        GameObject bulletInstance = Instantiate(m_BulletPrefab, m_ShootStartPoint.transform.position, Quaternion.identity);
        bulletInstance.SetActive(true);
        bulletInstance.GetComponent<Bullet>().setFireDirection(m_FacingRight);
        bulletInstance.GetComponent<Bullet>().setDamage(power);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        collision.gameObject.GetComponent<ICollectible>()?.Collect(this);
    }

    public void TakeDamage(int damage)
    {
        // Headphones absorb the whole hit: no life is lost, and they are removed while the icon
        // shrinks away.
        if (!hasHeadphones)
        {
            statHolder.IncrementStat(-damage, "Vie");
            StatInstance lifeStat = statHolder.GetInstance("Vie");

            // The inverted tween flashes the sprite red and back.
            GetComponent<SpriteRenderer>().DOBlendableColor(Color.red, 0.3f).SetEase(Ease.InOutSine).SetInverted(true);

            if (lifeStat.valeurActuel <= 0) {
                Destroy(gameObject);
                gameOverScreen.Setup();

            }
        } else
        {
            hasHeadphones = false;
            ui.GetComponentInChildren<HeadphonesImage>().AnimationDespawn();
        }



    }

    public void AddYeah(int value)
    {
        statHolder.IncrementStat(value, "Yeah");
    }

    public void BoostDamage(float boost_damage)
    {
        StartCoroutine(TimerCoroutine(boost_damage));    
    }

    /// <summary>
    /// Multiplies power for ten seconds, then divides by the same factor, so overlapping boosts
    /// stack and unwind in any order. For example, power 1 with two x2 boosts goes to 4, then 2,
    /// then 1.
    /// </summary>
    IEnumerator TimerCoroutine(float boost_damage)
    {
        ui.GetComponentInChildren<MegaphoneImage>().AnimationSpawn();
        power = power * boost_damage;
        isBoosted = true;
        activeBoosts++;
        yield return new WaitForSeconds(10f); 

        if (--activeBoosts == 0) ui.GetComponentInChildren<MegaphoneImage>().AnimationDespawn();
        power = power / boost_damage;
        isBoosted = activeBoosts > 0;

    }

    public void AddScore(int scoreToAdd)
    {
        statHolder.IncrementStat(scoreToAdd, "Score");
    }

    public void stopAnimAttack()
    {
        animator.SetBool("isAttacking", false);
    }
}
