using UnityEngine;

public class Quitter : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Application.Quit has no effect in the editor; it only closes a built player.
    /// </summary>
    public void _APPQUITTER()
    {
        Application.Quit();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
