/*
 * Checks pick-ups in a loaded level through the Play and Scenes helpers. Each test starts a level
 * and moves the player onto a pick-up through Take, then reads stats, player fields, UI icon
 * scales or the audio mixer snapshot. Take's own waits add to each test's timing.
 */
using UnityEngine;
using Xunit;

public class PickupTests
{
    // Touches the pick-up and checks that it plays its sound, hides and then goes.
    static void Take(string name, float x, float soundLength)
    {
        GameObject pickup = GameObject.Find(name);
        // The caller's x must put the player over the named pick-up at height 1.
        Scenes.player.transform.position = new Vector3(x, 1, 0);
        Play.Wait(0.1f);
        Assert.True(pickup.GetComponent<AudioSource>().isPlaying && !pickup.GetComponent<SpriteRenderer>().enabled);
        Play.Wait(soundLength);
        // Unity's overloaded == reports a destroyed object as null, so this checks that the
        // pick-up is gone once its sound length has passed.
        Assert.True(pickup == null);
    }

    [Fact]
    public void TheKeySwaysAndFillsYeah()
    {
        Play.Level();
        Play.Wait(1.5f);
        Assert.Equal(10, GameObject.Find("Key").transform.eulerAngles.z, 0.1f);
        Play.Wait(1.5f);
        Assert.Equal(-10, GameObject.Find("Key").transform.eulerAngles.z, 0.1f);
        Take("Key", 12, 0.5f);
        Assert.Equal(50, Play.Stat(Scenes.player.statHolder, "Yeah"));
    }

    [Fact]
    public void BreadAddsFivePoints()
    {
        Play.Level();
        Take("Bread", 18, 0.5f);
        Assert.Equal(5, Play.Stat(Scenes.player.statHolder, "Score"));
    }

    [Fact]
    public void TheMegaphoneDoublesPowerForTenSeconds()
    {
        PlayerController player = Play.Level(45);
        Play.Wait(0.1f);
        player.transform.position = new Vector3(40, 1, 0);
        Play.Wait(0.1f);
        Take("MegaphonePickup", 45, 0.3f);
        Transform icon = player.ui.GetComponentInChildren<MegaphoneImage>().transform;
        Assert.Equal((2f, 22f), (player.power, icon.localScale.x));
        // Take already waited 0.1 + 0.3 s after the touch, so 9.7 s more makes 10.1 s, just past
        // the ten-second effect.
        Play.Wait(9.7f);
        Assert.True(player.power == 1 && icon.localScale.x == 0);
    }

    [Fact]
    public void HeadphonesMuffleTheMixAndAbsorbOneHit()
    {
        PlayerController player = Play.Level(50);
        Play.Wait(0.6f);
        Transform icon = player.ui.GetComponentInChildren<HeadphonesImage>().transform;
        Assert.True(player.hasHeadphones && icon.localScale.x == 22 && GameObject.Find("HeadphonesPickup") == null);
        Assert.Equal("etouffe", player.audiomixer.current.name);
        // The headphones take the first hit, so Vie stays 100. The second hit lands and leaves 90.
        player.TakeDamage(10);
        Play.Wait(0.3f);
        Assert.True(!player.hasHeadphones && icon.localScale.x == 0 && Play.Stat(player.statHolder, "Vie") == 100);
        Assert.Equal("clair", player.audiomixer.current.name);
        player.TakeDamage(10);
        Assert.Equal(90, Play.Stat(player.statHolder, "Vie"));
    }
}
