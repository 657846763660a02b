using UnityEngine;

/// <summary>
/// Launches whatever collides with it straight up and plays the sound only when the player is
/// within 10 units.
/// </summary>
public class BouncingPlatform : MonoBehaviour
{
    public float bouncy = 10; // how much the player gets pushed
    private Vector2 force = Vector2.zero;

    private Animator anim;
    public AudioSource bouncingAudio;
    private PlayerController player;

    // Start is called before the first frame update
    public void Start()
    {
        force.y = bouncy;
        anim = this.GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    // Detect when the player enters the platform so a upwards force can push the player upwards
    private void OnCollisionEnter2D(Collision2D collision)
    {
        anim.SetBool("bouncing", true);

        if (Vector2.Distance(player.transform.position, transform.position) < 10)
        {
            bouncingAudio.Play();
        }
        // Horizontal velocity is set to zero, so the bounce cancels sideways motion; the colliding
        // object must have a Rigidbody2D.
        collision.gameObject.GetComponent<Rigidbody2D>().velocity =   new Vector3(0,bouncy,0);
    }

    public void unBouncing()
    {
        anim.SetBool("bouncing", false);
    }
}
