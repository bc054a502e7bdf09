/*
 * Drives the game from the console: with the argument "destroyit" it runs only DestroyItExample;
 * otherwise it builds the scene with Scene.Load, calls Host.Step(1), prints the screen and reads
 * commands line by line. Run maps each command to a button touch, a key, a wait, a sound setting,
 * a leaderboard image or a GUI listing. Touch finds buttons by their Game_Buttons value, and Show
 * reads the three logic singletons and every active label, bar and button. Reading stops at end of
 * input or at "quit".
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the host: loads the scene, runs frames, turns typed commands into touches and keys, and
/// prints the screen. PlayerPrefs are saved when it quits.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // The example path returns early, so the game scene is never loaded and PlayerPrefs are
        // not saved.
        if (args.Length > 0 && args[0] == "destroyit")
        {
            DestroyItExample.Run();
            return;
        }
        Scene.Load();
        Host.Step(1);
        Show();
        string line;
        // Reading ends when ReadLine returns null at end of input or a line trims to "quit"; only
        // these exits reach the PlayerPrefs.Save below.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Run(line);
        }
        PlayerPrefs.Save();
    }

    public static void Run(string line)
    {
        // The trimmed line splits at most once, so "press Left" gives the command "press" and
        // argument "Left", and a blank line gives no words and falls to the empty case; the
        // argument is trimmed again because extra spaces after the command can stay at its start.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words.Length == 0 ? "" : words[0])
        {
            case "":
                break;
            case "show":
                Show();
                break;
            case "wait":
                // InvariantCulture makes "wait 0.5" read as one half under any locale; text that
                // is not a number makes float.Parse throw.
                Host.Step(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            // press sends down then up, hold only down and release only up, so hold and release
            // can bracket waits for a long press.
            case "press":
                Touch(arg, true, true);
                break;
            case "hold":
                Touch(arg, true, false);
                break;
            case "release":
                Touch(arg, false, true);
                break;
            case "keydown":
                Host.Press(arg);
                Host.Step(0.02f);
                break;
            case "keyup":
                Host.Release(arg);
                Host.Step(0.02f);
                break;
            case "music":
                // Any argument other than "on" counts as off: it stores 0 and calls MusicOff; the
                // sfx case does the same under the Sound2 key.
                PlayerPrefs.SetInt("Sound", arg == "on" ? 1 : 0);
                if (arg == "on")
                    Game_System_Logic.GSL.MusicOn();
                else
                    Game_System_Logic.GSL.MusicOff();
                break;
            case "sfx":
                PlayerPrefs.SetInt("Sound2", arg == "on" ? 1 : 0);
                if (arg == "on")
                    Game_System_Logic.GSL.SFXOn();
                else
                    Game_System_Logic.GSL.SFXOff();
                break;
            case "flag":
                GameObject flagRow = new GameObject("LeaderboardRow");
                flagRow.AddComponent<loadcountryimage>().loadnowimg = arg;
                Host.Step(0.02f);
                ShowTexture(flagRow);
                break;
            case "picture":
                GameObject pictureRow = new GameObject("LeaderboardRow");
                pictureRow.AddComponent<fbloadimage>().loadimage(arg);
                // The load is waited for in 0.02 frames until a UITexture appears, at most 500 of
                // them, 10 in all; if none appears ShowTexture prints "texture: none".
                for (int i = 0; i < 500 && pictureRow.GetComponent<UITexture>() == null; i++)
                    Host.Step(0.02f);
                ShowTexture(pictureRow);
                break;
            case "gui":
                // Every active MonoBehaviour is searched and filtered with OfType, so each
                // component that is a KGFICustomGUI is listed and rendered.
                foreach (KGFICustomGUI gui in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).OfType<KGFICustomGUI>())
                {
                    Console.WriteLine(gui.GetName() + ": " + gui.GetHeaderName() + ", icon " + (gui.GetIcon() == null ? "none" : gui.GetIcon().name));
                    gui.Render();
                }
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>A touch on the active button of that Game_Buttons name: OnPress true, a frame, OnPress false, a frame.</summary>
    static void Touch(string name, bool down, bool up)
    {
        // Matching is on the Game_Buttons value, not the object name, so Scene's BtnPlay answers
        // to "Start" and BtnBuy to "BuyCar". FindObjectsOfType sees only active objects; when two
        // share a value, as RestartGame does on the pause and fail menus, the first found is used,
        // and a disabled first match stops the touch without trying the other.
        Input_Button button = ((Input_Button[])UnityEngine.Object.FindObjectsOfType(typeof(Input_Button))).FirstOrDefault(b => b.MyButton.ToString() == name);
        if (button == null || !button.GetComponent<UIButton>().isEnabled)
        {
            Console.WriteLine(button == null ? "no button " + name + " on the screen" : "button " + name + " is disabled");
            return;
        }
        if (down)
        {
            // SendMessage reaches Input_Button.OnPress, which forwards the press to all three
            // logic singletons.
            button.gameObject.SendMessage("OnPress", true);
            Host.Step(0.02f);
        }
        if (up)
        {
            button.gameObject.SendMessage("OnPress", false);
            Host.Step(0.02f);
        }
    }

    /// <summary>A leaderboard row's texture, then the row is removed.</summary>
    static void ShowTexture(GameObject row)
    {
        UITexture texture = row.GetComponent<UITexture>();
        // A missing UITexture and one with no mainTexture both print "texture: none"; otherwise
        // the image size is printed beside the widget's own size and depth.
        Console.WriteLine(texture == null || texture.mainTexture == null ? "texture: none"
            : "texture: " + texture.mainTexture.width + "x" + texture.mainTexture.height + ", shown at " + texture.width + "x" + texture.height + ", depth " + texture.depth);
        UnityEngine.Object.Destroy(row);
    }

    static void Show()
    {
        Game_Menu_Logic menu = Game_Menu_Logic.GML;
        Game_System_Logic system = Game_System_Logic.GSL;
        GameObject[] panels = { menu.Menus, menu.Game_Hud, menu.Pause_Menu, menu.Fail_Menu, menu.LoadingScreen, menu.NGUISHOP, system.temp };
        // activeSelf is the panel's own flag, read without regard to its parents.
        Console.WriteLine("panels: " + string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name)));
        // Prints "-" when lastTrigger is null.
        Console.WriteLine("menu: " + (menu.Menus.GetComponent<Animator>().lastTrigger ?? "-") + "  car: " + Game_Play_Logic.GPL.CarToUse);
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
            Console.WriteLine("  label " + label.gameObject.name + ": \"" + label.text + "\" " + ColorName(label.color));
        foreach (UIProgressBar bar in UnityEngine.Object.FindObjectsOfType(typeof(UIProgressBar)))
            Console.WriteLine("  bar " + bar.gameObject.name + ": " + bar.value.ToString("F2", CultureInfo.InvariantCulture));
        foreach (UIButton button in UnityEngine.Object.FindObjectsOfType(typeof(UIButton)))
            Console.WriteLine("  button " + button.gameObject.name + (button.isEnabled ? "" : " (disabled)"));
        // Only pooled clones and objects named "housead" are listed, grouped by name with a count,
        // as in "Coin(Clone) x3".
        Console.WriteLine("objects: " + string.Join(", ", ((GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
            .Where(g => g.name.Contains("(Clone)") || g.name == "housead").GroupBy(g => g.name).Select(g => g.Key + " x" + g.Count())));
        Console.WriteLine("steering: " + Game_Play_Logic.GPL.SteeringPosition + "  car at " + GameObject.FindGameObjectWithTag("Player").transform.position);
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Score {0:F1}  RoundCoins {1}  GlobalCoins {2}  TopScore {3:F1}",
            system.Score, system.RoundCoins, system.GlobalCoins, system.TopScore));
        float sfx;
        // With no "SFX" entry TryGetValue leaves sfx at 0, so the print falls back to 1 instead.
        AudioController.Volume.TryGetValue("SFX", out sfx);
        Console.WriteLine("music " + (AudioController.MusicPlaying ? "on" : "off") + "  SFX " + (AudioController.Volume.ContainsKey("SFX") ? sfx : 1)
            + (AudioController.Paused.Contains("SFX") ? " paused" : "") + "  timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
    }

    static string ColorName(Color c)
    {
        // Compares exactly with the named Unity colours; any other colour prints its raw RGBA
        // values.
        return c.Equals(Color.green) ? "green" : c.Equals(Color.red) ? "red" : c.Equals(Color.grey) ? "grey" : c.Equals(Color.white) ? "white" : c.ToString();
    }
}
