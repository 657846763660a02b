using UnityEngine;

/// <summary>
/// Follows the player by moving a fraction of the gap each frame, clamped at the bottom and left
/// edges.
/// </summary>
public class camera : MonoBehaviour
{
    public PlayerController player;
    public int cameraSpeed = 1;
    public GameObject background;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (player != null ) {
            Vector2 direction = player.transform.position - transform.position;

            //fix under ground board
            if (player.transform.position.y < GetComponent<Camera>().orthographicSize)
            {
                direction.y = 5f - transform.position.y;
            }
            //fix the edge
            if (player.transform.position.x < GetComponent<Camera>().orthographicSize * 1.77  )
            {
                direction.x = 8.85f - transform.position.x;
            }
            // Moving by deltaTime times the gap gives an easing follow that slows as it catches
            // up.
            transform.Translate(Time.deltaTime * direction * cameraSpeed);
        }
    }
}
