/*
 * Loads the menu scene and checks its buttons: start pulses and then loads the level, quit raises
 * Application.quitting, and restart on either end screen returns to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    static void Menu()
    {
        Scenes.Register();
        SceneManager.LoadScene("MenuGame");
        // Two frames let the scene load, which happens at the end of a frame, take effect.
        Play.Wait(2 * Host.FrameTime);
    }

    [Fact]
    public void StartPulsesAndLoadsTheLevel()
    {
        Menu();
        Play.Wait(1);
        // The start button's scale pulses, with 0.0068 after one second and 0.0064 after two,
        // checked to four places.
        Assert.Equal(0.0068f, Scenes.start.transform.localScale.x, 4);
        Play.Wait(1);
        Assert.Equal(0.0064f, Scenes.start.transform.localScale.x, 4);
        Program.Click("start");
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void QuitClosesTheGame()
    {
        Menu();
        bool quit = false;
        Application.quitting += () => quit = true;
        Program.Click("quit");
        Assert.True(quit);
    }

    [Fact]
    public void RestartOfEitherScreenLoadsTheMenu()
    {
        Play.Level().TakeDamage(100);
        Program.Click("restart");
        Assert.NotNull(Scenes.start);
        Play.Level(205, 1);
        Play.Wait(0.1f);
        Program.Click("restart");
        Assert.NotNull(Scenes.start);
    }
}
