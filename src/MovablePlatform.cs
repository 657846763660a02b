using UnityEngine;
using DG.Tweening;

/// <summary>
/// Loops through the targets in order, easing toward each, with speed used as the SmoothDamp time.
/// </summary>
public class MovablePlatform : MonoBehaviour
{
    public GameObject[] targets;            // 2 or more game object the box colider must go to
    public float speed;                     // speed of the platform
    public Vector2 velocity = Vector2.zero; // velocity of the platform
    private int currentTarget = 0;          // where the platforms want to go at the moment
    private int nbTarget;                   // how many targets the platform have

    // Start is called before the first frame update
    void Start()
    {
        nbTarget = targets.Length;
        // The initial velocity is scaled by speed before SmoothDamp begins reusing it.
        velocity *= speed;
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 distinationLocation = targets[currentTarget].transform.position;
        Vector2 currentPosition = transform.position;
        // A larger speed value means a longer smoothing time and therefore slower movement.
        transform.position = Vector2.SmoothDamp(currentPosition, distinationLocation, ref velocity, speed);

        // Change the target if it arrive on its target/destination
        if (Vector2.Distance(transform.position, distinationLocation) < 0.1)
        {
            currentTarget = (currentTarget + 1) % nbTarget; // The % will set the platform back to 0 
        }
    }



}
