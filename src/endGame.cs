/*
 * Finish trigger. When the player enters, it adds the whole seconds left times time_multiplier to
 * Score (42.9 s at 10 gives 420), shows the win screen and destroys the player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class endGame : MonoBehaviour
{
    public LevelCompletedScreen levelCompletedScreen;
    public int time_multiplier;

    private void OnTriggerEnter2D(Collider2D collision)
    {

        PlayerController player = collision.gameObject.GetComponent<PlayerController>();

        if (player != null)
        {
            player.AddScore(((int)player.timeRemaining) * time_multiplier);
            levelCompletedScreen.Setup();

            Destroy(player.gameObject);
        }
    }
}
