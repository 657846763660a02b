/*
 * Checks the player controller through simulated input. Program.Hold presses buttons for a time,
 * passed in the order left, right, jump, shoot, Yeah, and Play.Wait lets frames pass. Tests check
 * position, velocity, stats, spawned objects and the game-over screen, and call Play.Level again
 * between cases.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void RunsAtMoveSpeedAndTurns()
    {
        PlayerController player = Play.Level();
        Program.Hold(1, false, true, false, false, false);
        Assert.InRange(player.transform.position.x, 7.8f, 8.1f);
        Program.Hold(0.1f, true, false, false, false, false);
        // Pressing left flips the sprite with a negative x scale, which also moves the shoot point
        // to the player's left.
        Assert.True(player.transform.localScale.x < 0 && player.m_ShootStartPoint.position.x < player.transform.position.x);
        Assert.Equal(5, player.animator.GetFloat("Speed"));
    }

    [Fact]
    public void JumpsOnlyFromTheGround()
    {
        PlayerController player = Play.Level();
        Program.Hold(Host.FrameTime, false, false, true, false, false);
        Assert.InRange(player.rb.velocity.y, 7.5f, 8f);
        Play.Wait(0.3f);
        // This press comes 0.3 s later while the player is still airborne, so there is no new jump
        // impulse and vertical speed stays below 5.
        Program.Hold(Host.FrameTime, false, false, true, false, false);
        Assert.True(player.rb.velocity.y < 5);
        Play.Wait(1.5f);
        Assert.Equal(1, player.transform.position.y, 1);
    }

    [Fact]
    public void ShootsAtTheFireRateAndBulletsHitOnceOrExplodeAtTheEndOfTheirLife()
    {
        Play.Level(14);
        Program.Hold(0.9f, false, false, false, true, false);
        Play.Wait(2);
        Assert.Equal(1, Play.Stat(Scenes.rats[0].GetComponent<StatHolder>(), "Vie"));

        // Reloads the level so the second case starts fresh. The bullet is fired leftward and
        // explodes when its life ends, about 2 s in.
        Play.Level();
        Program.Hold(0.1f, true, false, false, true, false);
        Play.Wait(1.8f);
        Assert.True(GameObject.Find("Bullet").transform.position.x < -20);
        Play.Wait(0.2f);
        Assert.Null(GameObject.Find("Bullet"));
        Assert.NotNull(GameObject.Find("Explosion"));
        Play.Wait(0.3f);
        Assert.Null(GameObject.Find("Explosion"));
    }

    [Fact]
    public void YeahAttackSpendsAFullGaugeOnAWaveThatHurtsByYeahPower()
    {
        PlayerController player = Play.Level(20);
        player.AddYeah(99);
        Program.Hold(0.1f, false, false, false, false, true);
        Assert.Equal(99, Play.Stat(player.statHolder, "Yeah"));
        Assert.Null(GameObject.Find("YeahWave"));
        player.AddYeah(1);
        // Waits one frame after the gauge is filled before the attack button is held.
        Play.Wait(Host.FrameTime);
        Program.Hold(2, false, false, false, false, true);
        Assert.Equal(0, Play.Stat(player.statHolder, "Yeah"));
        Assert.Equal(1, Play.Stat(Scenes.rats[0].GetComponent<StatHolder>(), "Vie"));
    }

    [Fact]
    public void HitsFlashAndTheLastOneEndsTheGame()
    {
        PlayerController player = Play.Level();
        player.TakeDamage(30);
        Play.Wait(0.05f);
        Assert.True(player.GetComponent<SpriteRenderer>().color.g < 0.5f);
        // By 0.35 s after the hit the flash has cleared and green is back to 1.
        Play.Wait(0.3f);
        Assert.Equal(1, player.GetComponent<SpriteRenderer>().color.g);
        // 30 plus 70 uses up the 100 Vie, so the player is destroyed and Unity's == reports it as
        // null.
        player.TakeDamage(70);
        Play.Wait(Host.FrameTime);
        Assert.True(player == null);
        Assert.Equal("0 points", Scenes.gameOver.text.text);
        Assert.False(player.ui.gameObject.activeSelf);
        Assert.True(Scenes.gameOver.LossSound.isPlaying);
    }

    [Fact]
    public void TheTimerRunningOutOrAFallEndsTheGame()
    {
        // 0.01 s is less than a frame, so the timer runs out on the next frame.
        Play.Level().timeRemaining = 0.01f;
        Play.Wait(Host.FrameTime);
        Assert.True(Scenes.gameOver.gameObject.activeSelf && Scenes.player == null);
        Play.Level(-3);
        Play.Wait(1.5f);
        Assert.True(Scenes.gameOver.gameObject.activeSelf && Scenes.player == null);
    }

    [Fact]
    public void TheBossTrackTakesOverPastTheBossLine()
    {
        PlayerController player = Play.Level();
        Play.Wait(0.1f);
        Assert.True(player.mainmusic.isPlaying && !player.bossmusic.isPlaying);
        // x 171 lies past the boss line.
        player.transform.position = new Vector3(171, 1, 0);
        Play.Wait(0.1f);
        Assert.True(!player.mainmusic.isPlaying && player.bossmusic.isPlaying);
    }
}
