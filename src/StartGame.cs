/*
 * Main-menu start button. From Start it pulses between scales 0.0068 and 0.0064, one second each
 * way, and beginGame loads the Level1 scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Animations;

public class StartGame : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(buttonAnimation());
    }

    public void beginGame()
    {
        SceneManager.LoadScene("Level1");
    }

    public IEnumerator buttonAnimation()
    {
        float animationTime = 1;

        // The loop never ends on its own; Unity stops the coroutine when this object is destroyed.
        while (true)
        {
            this.transform.DOScale(0.0068f,animationTime);
            yield return new WaitForSeconds(animationTime);
            this.transform.DOScale(0.0064f, animationTime);
            yield return new WaitForSeconds(animationTime);
        }


    }
}
