/*
 * Eases the inherited slider to the tracked stat's current value over 0.3 s instead of snapping to
 * it.
 */
using UnityEngine;
using DG.Tweening;

public class BossHealthBar : BarStatDisplayer
{
    public override void UpdateBar()
    {
        _slider.DOValue(holderToRepresent.GetInstance(typeToGet).valeurActuel, 0.3f).SetEase(Ease.InOutSine);
    }
}
