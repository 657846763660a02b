/*
 * A boss projectile that, on overlapping a collider carrying a PlayerController, deals its damage
 * and removes itself. It ignores all other colliders.
 */
using UnityEngine;

public class BossBullet : MonoBehaviour
{
    public float speed = 20f;
    public int damage = 10;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        PlayerController player = collision.GetComponent<PlayerController>();
        if (player != null)
        {
            player.TakeDamage(damage);
            Destroy(gameObject);
        }
    }
}
