using UnityEngine;

public class Bullet : MonoBehaviour
{
    public int m_AttackStrength = 1;
    public float m_BulletSpeed = 5.5f;
    public float m_LifeTime = 1f;
    public GameObject m_ExplodePrefab;

    private bool m_FacingRight = true;
    private bool m_HasExploded = false;

    // This function can be called by its parents when instantiated
    public void setFireDirection(bool facingRight)
    {
        // setting the facing right attribute
        m_FacingRight = facingRight;
        // Changing the local scale of the transform of the bullet
        if (!m_FacingRight)
        {
            Transform bulletTransform = GetComponent<Transform>();
            Vector3 theScale = bulletTransform.localScale;
            theScale.x *= -1;
            bulletTransform.localScale = theScale;
        }
        // The bullet flies horizontally at m_BulletSpeed, with its sign taken from the facing
        // direction.
        GetComponent<Rigidbody2D>().velocity = m_BulletSpeed * new Vector2((facingRight ? 1 : -1), 0f);
        // If nothing is hit, the bullet explodes on its own after m_LifeTime seconds.
        Invoke("Explode", m_LifeTime);
    }

    public void setDamage(float damage)
    {
        // The fractional part is truncated, so 2.9 becomes 2.
        m_AttackStrength = (int)damage;
    }

    // Triggered when the collider enters another, non-trigger collider
    public void OnTriggerEnter2D(Collider2D collision)
    {
        // Trigger colliders such as detection zones are ignored, so only solid colliders stop the
        // bullet.
        if (!collision.isTrigger) 
        {
            collision.gameObject.GetComponent<IDamageable>()?.GetDamage(m_AttackStrength);
            Explode();
        }
    }

    private void Explode()
    {
        // The flag prevents a second explosion when a hit and the lifetime Invoke both fire.
        if (!m_HasExploded)
        {
            m_HasExploded = true;
            // Create explode prefab
            GameObject explodeSpawned = Instantiate(m_ExplodePrefab, transform.position, Quaternion.identity);
            explodeSpawned.SetActive(true);
            // The explosion is mirrored the same way as the bullet so it faces the travel
            // direction.
            if (!m_FacingRight)
            {
                Transform explodeTransform = explodeSpawned.GetComponent<Transform>();
                Vector3 theScale = explodeTransform.localScale;
                theScale.x *= -1;
                explodeTransform.localScale = theScale;
            }
            Destroy(explodeSpawned, 0.3f); // 0.3 sec corresponds to the length of the explosion sprites animation
            Destroy(gameObject); // destroy the bullet
        }
    }
}
