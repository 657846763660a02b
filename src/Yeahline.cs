using UnityEngine;

/// <summary>
/// Special-attack wave: moves right, damages every non-trigger damageable it touches, and is
/// destroyed after m_LifeTime seconds.
/// </summary>
public class Yeahline : MonoBehaviour
{
    public int m_AttackStrength = 1;

    public float m_YeahSpeed = 5.5f; // The speed the arrow is fired at
    public float m_LifeTime = 1f; // The amount of time before the arrow is destroyed
    /// <summary>
    /// Guards against destroying the object twice.
    /// </summary>
    private bool m_HasExploded = false; // Whether or not the arrow has exploded yet
    public AudioSource audiosource;


    // Start is called before the first frame update
    public void Start()
    {
        audiosource.Play();
    }

    // setfiredirection
    public void setFireDirection()
    {
        GetComponent<Rigidbody2D>().velocity = m_YeahSpeed * new Vector2(1, 0);
        Invoke("Explode", m_LifeTime);
    }

    public void setDamage(float damage)
    {
        // The damage is truncated to an int, so 2.9 deals 2.
        m_AttackStrength = (int)damage;
    }



    public void OnTriggerEnter2D(Collider2D collision)
    {

        if (!collision.isTrigger)
        {
            IDamageable damageable = collision.gameObject.GetComponent<IDamageable>();

            if (damageable != null)
            {
                damageable.GetDamage(m_AttackStrength);
            }
        }

        

    }


    private void Explode()
    {
        if (!m_HasExploded)
        {
            m_HasExploded = true;
            Destroy(this.gameObject);
        }
    }
}
