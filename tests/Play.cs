/*
 * Test helpers that load Level1 with the player placed at a given point, let game time pass, and
 * read a stat's current value, with the test assembly's tests run one at a time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scenes and plays them as the example does.
/// </summary>
static class Play
{
    public static PlayerController Level(float x = 3, float y = 1)
    {
        Scenes.Register();
        SceneManager.LoadScene("Level1");
        // Unity finishes LoadScene only in a later frame, so two frames pass before the player is
        // moved.
        Wait(2 * Host.FrameTime);
        Scenes.player.transform.position = new Vector3(x, y, 0);
        return Scenes.player;
    }

    public static void Wait(float seconds) => Program.Hold(seconds, false, false, false, false, false);

    public static float Stat(StatHolder holder, string name) => holder.GetInstance(name).valeurActuel;
}
