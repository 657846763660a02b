/*
 * Game-over panel. Setup writes the Score stat as "N points", shows the panel, hides every object
 * in gameObjectsToDesactivate and plays the loss sound. restart loads the MenuGame scene.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverScreen : MonoBehaviour
{
    public TextMeshProUGUI text;
    public StatHolder holderToRepresent;
    public List<GameObject> gameObjectsToDesactivate ;
    public AudioSource LossSound;

    public void restart()
    {
        SceneManager.LoadScene("MenuGame");
        gameObject.SetActive(false);
    }

    public void Setup()
    {
        text.text = holderToRepresent.GetInstance("Score").valeurActuel.ToString() + " points";

        this.gameObject.SetActive(true);

        // Desactivate other canvas 
        foreach (GameObject adesactivate in  gameObjectsToDesactivate )
        {
            adesactivate.SetActive(false) ;
        }

        LossSound.Play();


    }
}
