/*
 * UI icon kept at scale zero from Start. AnimationSpawn grows it to 22 over 0.5 s with an elastic
 * ease, and AnimationDespawn shrinks it back in 0.2 s.
 */
using UnityEngine;
using DG.Tweening;

public class HeadphonesImage : MonoBehaviour
{
    public PlayerController player;

    // Start is called before the first frame update
    void Start()
    {
        transform.localScale = Vector3.zero;
    }

    public void AnimationSpawn()
    {
        transform.DOScale(22, 0.5f).SetEase(Ease.InOutElastic);
    }

    public void AnimationDespawn()
    {
        transform.DOScale(0, 0.2f);
    }

}
