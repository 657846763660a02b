using UnityEngine;

public class HeadphonesScript : MonoBehaviour, ICollectible
{
    public GameObject headphones;
    
    // This methode give the headphones to the player
    public void Collect(PlayerController player)
    {
        // Destroy is deferred to the end of the frame, so the lines after it still run.
        Destroy(gameObject);
        player.hasHeadphones = true;
        player.ui.GetComponentInChildren<HeadphonesImage>().AnimationSpawn();
    }
}
