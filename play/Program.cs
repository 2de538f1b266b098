using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part for the kite game. Usage: [seconds] [free]. Runs the splash
/// and game scenes for the given seconds of game time (default 20), in endless mode with "free",
/// then prints the stage shown, the score text and the stored high score and diamonds, or the
/// scene's name if the splash still shows.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        bool free = args.Contains("free");
        float seconds = args.Where(a => a != "free").Select(a => float.Parse(a, CultureInfo.InvariantCulture)).DefaultIfEmpty(20).First();
        GameScenes.Register(free);
        Host.StartFirstScene();
        Host.Run(seconds);
        if (GameScenes.lg == null)
            Console.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " still shows");
        else Console.WriteLine("stage " + GameScenes.lg.stageNumber.text + ", score " + GameScenes.dc.Dist.text
            + ", HighScore " + PlayerPrefs.GetInt("HighScore") + ", diamond " + PlayerPrefs.GetInt("diamond"));
    }
}
