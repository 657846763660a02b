/*
 * A pickup that applies a damage boost to the player once, plays its sound, hides its sprite, and
 * destroys itself after the clip length.
 */
using System.Collections;
using UnityEngine;

public class Megaphonescript : MonoBehaviour, ICollectible
{
    public float boost_damage;
    public AudioSource sound;
    public SpriteRenderer spriteRenderer;
    private bool hasalreadybeenactivated = false;
    
    public void Collect(PlayerController player)
    {
        // The flag blocks repeat boosts while the object lingers during the sound.
        if (!hasalreadybeenactivated) {
            player.BoostDamage(boost_damage);
            StartCoroutine(DestroyWithSound());
            hasalreadybeenactivated = true;
        }
    }

    IEnumerator DestroyWithSound()
    {
        
        sound.Play();
        spriteRenderer.enabled = false;
        yield return new WaitForSeconds(sound.clip.length);
        Destroy(gameObject);
    }
}
