/*
 * A collectible that rocks its sprite back and forth until taken. When collected, it awards its
 * Yeah value to the player and destroys itself after its sound plays.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class cleScript : MonoBehaviour, ICollectible
{
    public int YeahValue;
    public Vector3 rotation;
    public SpriteRenderer sp;
    private bool taken = false;
    Coroutine animCoroutine;
    private bool hasalreadybeenactivated = false;
    public AudioSource sound;

    // Start is called before the first frame update
    void Start()
    {
        animCoroutine = StartCoroutine(StartAnim());
    }

    public IEnumerator StartAnim()
    {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();

        // The first swing goes +10° from rest, and each later swing covers 20° in alternating
        // directions. The sprite therefore rocks between +10° and -10° (+10, then -20 to reach
        // -10, then +20 to return to +10).
        float rotationAmount = 10.0f;
        float rotationTime = 1.5f;

        spriteRenderer.transform.DORotate(new Vector3(0,0, rotationAmount), rotationTime, RotateMode.WorldAxisAdd).SetEase(Ease.InOutSine);
        yield return new WaitForSeconds(rotationTime);

        rotationAmount *= -1;
        // taken is only checked between swings. Collect also stops the coroutine directly, though
        // a rotation tween already started still runs to its end.
        while(!taken)
        {
            spriteRenderer.transform.DORotate(new Vector3(0, 0, 2*rotationAmount), rotationTime, RotateMode.WorldAxisAdd).SetEase(Ease.InOutSine);
            yield return new WaitForSeconds(rotationTime);
            rotationAmount *= -1;
        }

    }

    public void Collect(PlayerController player)
    {
        StopCoroutine(animCoroutine);
        if (!hasalreadybeenactivated)
        {
            StartCoroutine(DestroyWithSound());
            hasalreadybeenactivated = true;
        }
        player.AddYeah(YeahValue);
        taken = true;
    }

    IEnumerator DestroyWithSound()
    {
        // Disabling the collider first stops further contacts with the pickup while the sound
        // plays.
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        sound.Play();
        sp.enabled = false;
        yield return new WaitForSeconds(sound.clip.length);
        Destroy(gameObject);
    }
}
