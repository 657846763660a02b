/*
 * Runs the level and checks the parts around the enemies: the exit's time bonus and level-complete
 * screen, the HUD bars and texts, and the stat holder's starting values and callbacks. It also
 * checks the bouncing and moving platforms and the camera. Each test starts the level through
 * Play.Level, changes the player or time directly, and then waits whole seconds or single frames
 * so the frame loop can apply the change.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void TheExitPaysTheWholeSecondsLeftAndEndsTheLevel()
    {
        PlayerController player = Play.Level(205);
        player.timeRemaining = 42.7f;
        Play.Wait(Host.FrameTime);
        Assert.True(player == null && Scenes.levelCompleted.gameObject.activeSelf && Scenes.levelCompleted.winsound.isPlaying);
        // As at the boss, 42.7 seconds left gives 42 × 10 = 420 points.
        Assert.Equal("420 points", Scenes.levelCompleted.text.text);
    }

    [Fact]
    public void TheHudShowsBarsScoreAndTime()
    {
        PlayerController player = Play.Level();
        Transform hud = player.ui.transform;
        player.TakeDamage(20);
        player.AddScore(5);
        player.AddYeah(100);
        player.timeRemaining = 125.4f;
        Play.Wait(0.1f);
        Assert.True(hud.GetComponentInChildren<Healthbar>().heart.transform.localScale.x > 1);
        Assert.Equal("5", Scenes.score.GetComponent<TextMeshProUGUI>().text);
        // 125.4 seconds shows as 2:05: two whole minutes and five whole seconds, with the fraction
        // dropped.
        Assert.Equal("2:05", player.playertime.GetComponent<TextMeshProUGUI>().text);
        Play.Wait(1);
        Assert.Equal(80, hud.GetComponentInChildren<Healthbar>()._slider.value);
        YeahBar yeah = hud.GetComponentInChildren<YeahBar>();
        Assert.True(yeah._slider.value == 100 && yeah.isBlinking && yeah.transform.localScale.x > 1);
    }

    [Fact]
    public void StatsStartAtValeurStartAndCallBackOnChangeAndWhenRunningOut()
    {
        Play.Level();
        StatHolder holder = Scenes.rats[0].GetComponent<StatHolder>();
        StatInstance vie = holder.GetInstance(Scenes.Vie);
        Assert.Same(vie, holder.GetInstance("Vie"));
        // The rat starts with Vie 3 and Yeah 50.
        Assert.Equal((3f, 50f), (vie.valeurActuel, Play.Stat(holder, "Yeah")));
        int modified = 0, zero = 0;
        vie.onModify += () => modified++;
        vie.onZero += () => zero++;
        holder.IncrementStat(-2, Scenes.Vie);
        Assert.Equal((1, 0), (modified, zero));
        holder.IncrementStat(-3, "Vie");
        // Vie goes 3 → 1 → −2 with no clamp at zero, so onModify fires twice and onZero fires
        // once.
        Assert.Equal((2, 1, -2f), (modified, zero, vie.valeurActuel));
    }

    [Fact]
    public void TheBouncingPlatformThrowsUpAndTheMovableOneLoops()
    {
        PlayerController player = Play.Level(62, 3);
        Animator bouncing = GameObject.Find("BouncingPlatform").GetComponent<Animator>();
        Play.Wait(0.6f);
        Assert.True(player.rb.velocity.y > 8 && bouncing.GetBool("bouncing"));
        Play.Wait(0.3f);
        Assert.False(bouncing.GetBool("bouncing"));
        Transform movable = GameObject.Find("MovablePlatform").transform;
        foreach (Vector2 target in new[] { new Vector2(80, 5), new Vector2(72, 3) })
        {
            // Each target gets up to 300 frames to be reached within 0.1 before the assert checks
            // the distance.
            for (int frame = 0; frame < 300 && Vector2.Distance(movable.position, target) > 0.1f; frame++)
                Play.Wait(Host.FrameTime);
            Assert.True(Vector2.Distance(movable.position, target) <= 0.1f);
        }
    }

    [Fact]
    public void TheCameraFollowsHeldAtTheEdgesAndStaysOnceThePlayerIsGone()
    {
        PlayerController player = Play.Level();
        Transform view = GameObject.Find("Main Camera").transform;
        Play.Wait(1);
        // The camera holds x at 8.85 while the player is near the left edge.
        Assert.Equal(new Vector2(8.85f, 5), (Vector2)view.position);
        player.transform.position = new Vector3(40, 1, 0);
        Play.Wait(4);
        Assert.True(view.position.x > 38 && view.position.y == 5);
        player.TakeDamage(100);
        Play.Wait(0.1f);
        Vector3 stopped = view.position;
        Play.Wait(1);
        // After the player dies, the camera stops following and keeps its x.
        Assert.Equal(stopped.x, view.position.x);
    }
}
