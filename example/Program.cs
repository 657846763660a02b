using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: loads the menu, then reads one line at a time, holds its keys for its seconds
/// (or clicks a button of the screen that is up) and prints what the screen shows.
/// </summary>
public static class Program
{
    public static void Main()
    {
        bool quitting = false;
        Application.quitting += () => quitting = true;
        Scenes.Register();
        SceneManager.LoadScene("MenuGame");
        Host.Run(2 * Host.FrameTime);
        Console.WriteLine(Show());
        string line;
        while (!quitting && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (words[0] == "click")
                Click(words.ElementAtOrDefault(1));
            else if (float.TryParse(words[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds))
                Hold(seconds, words.Contains("left"), words.Contains("right"), words.Contains("jump"), words.Contains("fire"), words.Contains("yeah"));
            else
            {
                Console.WriteLine("type: <seconds> [left|right] [jump] [fire] [yeah], or click start|quit|restart");
                continue;
            }
            if (!quitting)
                Console.WriteLine(Show());
        }
    }

    public static void Hold(float seconds, bool left, bool right, bool jump, bool fire, bool yeah)
    {
        Input.SetAxis("Horizontal", left ? -1 : right ? 1 : 0);
        Input.SetButton("Jump", jump);
        Input.SetButton("Fire1", fire);
        Input.SetButton("Fire2", yeah);
        Host.Run(seconds);
    }

    // Does what the button of the screen that is up calls, then lets a frame pass.
    public static void Click(string button)
    {
        if (button == "start" && Scenes.start != null)
            Scenes.start.beginGame();
        else if (button == "quit" && Scenes.quit != null)
            Scenes.quit._APPQUITTER();
        else if (button == "restart" && Scenes.gameOver != null && Scenes.gameOver.gameObject.activeSelf)
            Scenes.gameOver.restart();
        else if (button == "restart" && Scenes.levelCompleted != null && Scenes.levelCompleted.gameObject.activeSelf)
            Scenes.levelCompleted.restart();
        Host.Run(2 * Host.FrameTime);
    }

    static string Show()
    {
        string time = "t=" + Time.time.ToString("0.0");
        if (Scenes.start != null)
            return $"MenuGame {time} | buttons start (scale {Scenes.start.transform.localScale.x:0.00000}) and quit";
        PlayerController player = Scenes.player;
        StatHolder stats = Scenes.gameOver.holderToRepresent;
        GameObject hud = player.ui.gameObject;
        string icons = string.Join(" ", new Component[] { hud.GetComponentInChildren<MegaphoneImage>(), hud.GetComponentInChildren<HeadphonesImage>() }
            .Where(icon => icon != null && icon.transform.localScale.x > 1).Select(icon => icon.gameObject.name));
        string rats = string.Join(", ", Scenes.rats.Select(r => r == null ? "gone" : $"{r.transform.position} Vie {r.GetComponent<StatHolder>().GetInstance("Vie").valeurActuel}"));
        string boss = Scenes.boss == null ? "gone" : $"{Scenes.boss.transform.position} Vie {Scenes.bossHolder.GetInstance("Vie").valeurActuel}";
        string music = player.mainmusic.isPlaying ? "main" : player.bossmusic.isPlaying ? "boss" : "none";
        string screen = Scenes.gameOver.gameObject.activeSelf ? "game over: " + Scenes.gameOver.text.text
            : Scenes.levelCompleted.gameObject.activeSelf ? "level completed: " + Scenes.levelCompleted.text.text : "none";
        return $"Level1 {time} | player {(player == null ? "gone" : $"{player.transform.position} speed {player.animator.GetFloat("Speed")}")} Vie {Stat(stats, "Vie")} Yeah {Stat(stats, "Yeah")} Score {Stat(stats, "Score")}"
            + $" | score text {Scenes.score.GetComponent<TextMeshProUGUI>().text} time text {player.playertime.GetComponent<TextMeshProUGUI>().text} | icons [{icons}] | power {player.power} | rats {rats} | boss {boss}"
            + $" | music {music}, snapshot {player.audiomixer.current?.name} | screen {screen}";
    }

    static float Stat(StatHolder holder, string name) => holder.GetInstance(name).valeurActuel;
}
