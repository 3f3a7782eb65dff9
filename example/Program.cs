/*
 * Main starts the scene with seed 1 and then reads standard input until it ends, one command per
 * trimmed line. The commands tap, escape and click step a frame after acting. wait and aim run
 * time through Host. look prints the screens that are open, according to uiData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the scene, runs frames and delivers the input read from standard
/// input, one command a line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        HotPotScene.Start(1);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting into at most two parts keeps everything after the first space as the
            // argument. For example, "click btnOk" gives the name btnOk, while "wait 1 2" gives "1
            // 2", which fails to parse and falls to the help text.
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            switch (words[0])
            {
                case "wait":
                    float seconds;
                    // Invariant culture makes "0.5" parse the same on every locale.
                    if (words.Length > 1 && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                    {
                        Host.Run(seconds);
                        break;
                    }
                    goto default;
                case "aim":
                    // The condition is polled for up to 10 seconds.
                    bool aimed = Host.RunUntil(() => GameContext.IsToGetFood, 10f);
                    Console.WriteLine(aimed ? "> aiming at " + GameContext.ToGetFoodTarget.name : "> no food in line");
                    break;
                case "tap":
                    Host.Press("Fire1");
                    Host.Frame();
                    break;
                case "escape":
                    Host.Press(KeyCode.Escape);
                    Host.Frame();
                    break;
                case "click":
                    // With no argument, the click is sent with an empty name.
                    if (!Host.Click(words.Length > 1 ? words[1] : string.Empty))
                    {
                        Console.WriteLine("> no active button " + (words.Length > 1 ? words[1] : string.Empty));
                    }
                    Host.Frame();
                    break;
                case "look":
                    Look();
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("> commands: wait S, aim, tap, escape, click NAME, look");
                    break;
            }
        }
    }

    /// <summary>The open screens and popups, their labels and buttons, the round's score and gold.</summary>
    static void Look()
    {
        foreach (UIDirector.UIData data in HEUIManager<UIDirector>.Instance.uiData)
        {
            // Screens that are not showing are inactive and are skipped.
            if (!data.ui.gameObject.activeSelf)
            {
                continue;
            }
            Console.WriteLine("> " + data.type);
            List<string> buttons = new List<string>();
            foreach (Text text in data.ui.GetComponentsInChildren<Text>())
            {
                Console.WriteLine(">   " + text.name + ": " + text.text);
            }
            foreach (Button button in data.ui.GetComponentsInChildren<Button>())
            {
                // Only interactable buttons are listed.
                if (button.interactable)
                {
                    buttons.Add(button.name);
                }
            }
            Console.WriteLine(">   buttons: " + string.Join(" ", buttons));
        }
        Console.WriteLine("> score " + ElneDor<GameDataManager>.Instance.Score + ", gold " + ElneDor<GameDataManager>.Instance.gold);
    }
}
