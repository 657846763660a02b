/*
 * Text that shows the player's remaining time as minutes:seconds; PlayerController refreshes it
 * each frame.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerTime : MonoBehaviour
{
    public PlayerController player;

    private TextMeshProUGUI timeText;

    public void UpdateText()
    {
        // For example, 125.7 s gives minutes 2 and seconds 125 % 60 = 5, shown as 2:05.
        timeText.text = ((int)(player.timeRemaining/60)).ToString()+":"+ ((int)player.timeRemaining % 60).ToString("00");
    }


    void Start()
    {
        timeText = GetComponent<TextMeshProUGUI>();
        UpdateText();
    }

    void Update()
    {

    }
}
