/*
 * Runs the level through the frame loop and checks the enemies as the player meets them. The
 * checks cover the rat's patrol positions over time and the slipper it throws, its chase, throw
 * and bite against the player's "Vie" stat, and its fade, removal and one-time payout on death.
 * They also cover the boss's waiting, activation past the line, mirrored movement, hit flash,
 * slider and end-of-level score.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void TheRatPatrolsInALoopThrowingAtEachPoint()
    {
        Play.Level();
        Transform rat = Scenes.rats[0].transform;
        Play.Wait(2.1f);
        // A 0.35 tolerance allows for the frame step landing just before or after the rat reaches
        // a patrol point.
        Assert.Equal(26, rat.position.x, 0.35f);
        Assert.NotNull(GameObject.Find("Slipper"));
        Play.Wait(4.5f);
        Assert.Equal(34, rat.position.x, 0.35f);
        Play.Wait(4);
        Assert.Equal(26, rat.position.x, 0.35f);
    }

    [Fact]
    public void TheRatChasesThrowsAtAndBitesThePlayer()
    {
        PlayerController player = Play.Level(35);
        Play.Wait(1);
        Assert.InRange(Scenes.rats[0].transform.position.x, 31.5f, 32.5f);
        Play.Wait(1.5f);
        // The throw takes Vie from 100 to 95 (100 as the boss test assumes), and the later bite
        // takes it on to 85.
        Assert.Equal(95, Play.Stat(player.statHolder, "Vie"));
        Assert.Null(GameObject.Find("Slipper"));
        Play.Wait(1.5f);
        Assert.Equal(85, Play.Stat(player.statHolder, "Vie"));
    }

    [Fact]
    public void ADeadRatFadesGoesAndPaysOnce()
    {
        PlayerController player = Play.Level();
        EnemyMove rat = Scenes.rats[0];
        rat.GetDamage(3);
        Play.Wait(0.2f);
        Assert.True(rat.GetComponent<SpriteRenderer>().color.a < 0.1f);
        rat.GetDamage(1);
        Play.Wait(0.2f);
        Assert.True(rat == null);
        Assert.Equal((20f, 50f), (Play.Stat(player.statHolder, "Score"), Play.Stat(player.statHolder, "Yeah")));
    }

    [Fact]
    public void TheBossWaitsLeftOfTheLineThenMirrorsAttacksAndTakesHits()
    {
        PlayerController player = Play.Level(160);
        Play.Wait(1);
        Assert.Equal(new Vector2(180, 17), (Vector2)Scenes.boss.transform.position);
        Assert.True(!Scenes.boss.statCanvas.enabled && GameObject.Find("Note") == null);
        player.transform.position = new Vector3(172, 1, 0);
        Play.Wait(0.3f);
        Assert.True(Scenes.boss.statCanvas.enabled && GameObject.Find("Note") != null);
        Play.Wait(5);
        // The boss should sit at the player's reflection through centralPoint, 2c − p. For
        // example, c.x = 186 and p.x = 172 give 200.
        Vector2 mirror = 2 * (Vector2)Scenes.boss.centralPoint.position - (Vector2)player.transform.position;
        Assert.True(Vector2.Distance(mirror, Scenes.boss.transform.position) < 1 && Scenes.boss.centralPoint.position.x > 183);
        Assert.True(Play.Stat(player.statHolder, "Vie") < 100);
        Scenes.boss.GetDamage(5);
        Play.Wait(0.1f);
        Assert.True(Scenes.boss.GetComponent<SpriteRenderer>().color.g < 0.5f);
        Play.Wait(0.3f);
        // The slider eases down to the boss's remaining Vie, 15 after the 5-point hit, so the wait
        // lets the tween finish.
        Assert.Equal(15, Scenes.boss.statCanvas.GetComponentInChildren<Slider>().value);
    }

    [Fact]
    public void TheBossDiesWhenItsVieRunsOutAndPaysTheWholeSecondsLeft()
    {
        PlayerController player = Play.Level(172);
        Play.Wait(0.1f);
        player.timeRemaining = 42.7f;
        Scenes.boss.GetDamage(21);
        Play.Wait(Host.FrameTime);
        Assert.True(Scenes.boss == null && player == null);
        // 42.7 seconds left pays 420, which is the whole seconds (42) times ten with the fraction
        // dropped.
        Assert.Equal("420 points", Scenes.levelCompleted.text.text);
    }
}
