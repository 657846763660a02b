/*
 * Shuttles the object between two targets. It first makes a 0.1 s jump to the first target, then
 * loops forever through 5 s linear moves to the first target and then the second. Each wait equals
 * its tween's duration, so one move ends as the next begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CentralBossMove : MonoBehaviour
{
    public GameObject firstTarget;
    public GameObject secondTarget;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(move());
    }

    IEnumerator move()
    {
        transform.DOMove(firstTarget.transform.position, 0.1f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.1f);
        while (true)
        {
            // On the first pass the object already sits at firstTarget, so this move acts as a 5 s
            // hold unless that target has moved.
            transform.DOMove(firstTarget.transform.position, 5f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(5f);
            transform.DOMove(secondTarget.transform.position, 5f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(5f);
        }
    }
}
