/*
 * Relays a trigger collider's contact with the player to an EnemyMove. Entering sets
 * playerInTrigger, staying updates playerPos, and exiting clears both. The player is recognised by
 * the "Player" tag.
 */
using UnityEngine;

public class TriggerEnter : MonoBehaviour
{
    public EnemyMove enemy;

    
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            enemy.playerInTrigger = true;
            enemy.playerPos = collision.transform.position;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            enemy.playerPos = collision.transform.position;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            enemy.playerInTrigger = false;
            // Resetting playerPos to zero on exit has little lasting effect, because EnemyMove
            // rewrites it from the player every Update.
            enemy.playerPos = Vector2.zero;
        }
    }
}
