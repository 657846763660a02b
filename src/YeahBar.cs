/*
 * Yeah stat bar that tweens the slider without the base pulse. While the stat is 100 or more, the
 * bar breathes its own scale between 1 and 1.1 every 1.5 seconds. Update starts the blink
 * coroutine when the stat reaches 100, and stops it and resets the scale when the stat drops below
 * 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class YeahBar : BarStatDisplayer
{
    public float blinkSpeed = 3f;

    public bool isBlinking = false;
    public Coroutine animationCorountine;

    void Start()
    {
        holderToRepresent.GetInstance(typeToGet).onModify += UpdateBar;
        UpdateBar();
    }

    private void Update()
    {
        if (isBlinking == false && holderToRepresent.GetInstance(typeToGet).valeurActuel >= 100)
        {
            isBlinking = true;
            animationCorountine = StartCoroutine(blink());
        }

        if (isBlinking && holderToRepresent.GetInstance(typeToGet).valeurActuel < 100)
        {
            isBlinking = false;
            StopCoroutine(animationCorountine);
            transform.localScale = Vector3.one;
        }

        // Resetting the scale every frame while not blinking keeps the bar at its normal size.
        if (isBlinking == false)
        {
            transform.localScale = Vector3.one;
        }

    }
    public override void UpdateBar()
    {
        _slider.DOValue(holderToRepresent.GetInstance(typeToGet).valeurActuel, 0.3f).SetEase(Ease.InOutSine);
    }

    public IEnumerator blink()
    {
        while(isBlinking)
        {
            transform.DOScale(1.1f, 1.5f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(1.5f);
            transform.DOScale(1f, 1.5f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(1.5f);
        }

    }
}
