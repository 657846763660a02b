/*
 * Shows one stat from a StatHolder as a slider. UpdateBar tweens the slider to the stat's current
 * value over 0.3 s and pulses the bar's scale. Start subscribes it to that stat's onModify and
 * draws once, and OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class BarStatDisplayer : MonoBehaviour
{
    public StatHolder holderToRepresent;
    public StatTypeSO typeToGet;
    public Slider _slider;
    public Image _fill;
    public Ease easeCurb;

    public virtual void UpdateBar()
    {
        _slider.DOValue(holderToRepresent.GetInstance(typeToGet).valeurActuel,0.3f).SetEase(Ease.InOutSine);
        // The inverted ease makes the bar pop to 1.2 and settle back to its normal size.
        _slider.transform.localScale = Vector3.one;
        _slider.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.2f).SetEase(easeCurb).SetInverted(true);
    }
    void Start()
    {
        holderToRepresent.GetInstance(typeToGet).onModify += UpdateBar;
        UpdateBar();
    }

    private void OnDestroy()
    {
        holderToRepresent.GetInstance(typeToGet).onModify -= UpdateBar;
    }
}
