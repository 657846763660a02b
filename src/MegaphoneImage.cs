/*
 * Boost icon kept at scale zero from Start. PlayerController grows it to 22 with AnimationSpawn
 * when a boost starts and shrinks it with AnimationDespawn when the last boost ends.
 */
using UnityEngine;
using DG.Tweening;

public class MegaphoneImage : MonoBehaviour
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
