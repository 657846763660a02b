/*
 * A collectible worth 5 score. The first Collect hides the sprite and disables the collider so the
 * pickup vanishes at once, while the object lives on until its sound clip ends.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine.UIElements;
using System.Collections;

public class painScript : MonoBehaviour, ICollectible
{
    public AudioSource sound;
    private bool hasalreadybeenactivated = false;
    public SpriteRenderer sp;


    public void Collect(PlayerController player)
    {
        if (!hasalreadybeenactivated)
        {
            StartCoroutine(DestroyWithSound());
            hasalreadybeenactivated = true;
        }
        // The 5 points are added on every Collect call, outside the one-time guard.
        player.AddScore(5);
    }

    IEnumerator DestroyWithSound()
    {
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        sound.Play();
        sp.enabled = false;
        yield return new WaitForSeconds(sound.clip.length);
        Destroy(gameObject);
    }
}
