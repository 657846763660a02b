/*
 * Win panel shown when the level ends. Setup prints the Score stat as "N points", shows itself,
 * hides the listed objects and plays the win sound. restart returns to the MenuGame scene.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelCompletedScreen : MonoBehaviour
{
    public TextMeshProUGUI text;
    public StatHolder holderToRepresent;
    public AudioSource winsound;

    public List<GameObject> gameObjectsToDesactivate;

    public void restart()
    {
        SceneManager.LoadScene("MenuGame");
        gameObject.SetActive(false);
    }


    public void Setup()
    {
        text.text = holderToRepresent.GetInstance("Score").valeurActuel.ToString() + " points";

        this.gameObject.SetActive(true);
        foreach (GameObject adesactivate in gameObjectsToDesactivate)
        {
            adesactivate.SetActive(false);
        }

        winsound.Play();

    }
}
