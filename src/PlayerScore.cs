/*
 * Shows a stat's current value as text. Start caches the TextMeshPro component, subscribes
 * UpdateText to the stat's onModify and draws once. Each update rewrites the number and briefly
 * shakes the scale, and OnDestroy unsubscribes.
 */
using TMPro;
using UnityEngine;
using DG.Tweening;

public class PlayerScore : MonoBehaviour
{
    public StatHolder holderToRepresent;
    public StatTypeSO typeToGet;
    private TextMeshProUGUI scoreText;

    public void UpdateText()
    {
        scoreText.text = holderToRepresent.GetInstance(typeToGet).valeurActuel.ToString();
        transform.DOShakeScale(0.2f, 10, 5, 90, true);
    }
    void Start()
    {
        scoreText = GetComponent<TextMeshProUGUI>();
        holderToRepresent.GetInstance(typeToGet).onModify += UpdateText;
        UpdateText();
    }

    private void OnDestroy()
    {
        holderToRepresent.GetInstance(typeToGet).onModify -= UpdateText;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
