/*
 * Health version of the stat bar: it tweens the slider like the base but pulses the heart image to
 * 1.2 and back instead of the slider.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Healthbar : BarStatDisplayer
{
    
    public Image heart;

    public override void UpdateBar()
    {
        _slider.DOValue(holderToRepresent.GetInstance(typeToGet).valeurActuel, 0.3f).SetEase(Ease.InOutSine);
        heart.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.2f).SetEase(easeCurb).OnComplete(() => {heart.transform.DOScale(Vector3.one, 0.2f);});
    }
}
