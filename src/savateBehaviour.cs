/*
 * A thrown projectile that damages the player on touch and removes itself. Otherwise it is
 * destroyed after 5 s, or sooner once it has nearly stopped moving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class savateBehaviour : MonoBehaviour
{
    Rigidbody2D rgBody;
    int lifeTime;
    public int damageSavate;


    void Start()
    {
        rgBody = GetComponent<Rigidbody2D>();
        StartCoroutine(TimerCoroutine());
    }

    void Update()
    {
        // lifeTime counts frames, not seconds, so 100 frames is about 1.7 s at 60 fps. This keeps
        // a savate that has not yet gained speed from being destroyed at spawn.
        lifeTime += 1;
        // It is destroyed early once its speed is at most 0.01 and at least 100 frames have
        // passed.
        if(rgBody.velocity.magnitude <= 0.01 && lifeTime >= 100)
        {
            Destroy(gameObject);
        }
    }

    // Si la savate touche le joueur
    private void OnTriggerEnter2D(Collider2D collision)
    {
        PlayerController player = collision.GetComponent<PlayerController>();
        if (player != null)
        {
            player.TakeDamage(damageSavate);
            Destroy(gameObject);
        }
    }

    IEnumerator TimerCoroutine()
    {
        yield return new WaitForSeconds(5);
        Destroy(gameObject);
    }
}
