// Stand-in for the Unity player (the host's part, no more): it creates the GameObject with the game's Game on it, points
// Application's paths at a data folder, runs the frames through the engine stand-in's PlayerLoop, and between frames
// reads typed commands that stand for the screen and the mouse.
//
// Start it from the repository root (the sign-in script's config URLs, file://config/..., are relative to it):
//     dotnet run --project stubs/Player [-- DATAFOLDER]        DATAFOLDER defaults to ./PlayerData
// DATAFOLDER/Data is Application.dataPath, DATAFOLDER/PersistentData persistentDataPath (PlayerPrefs); the downloaded
// config tables go to DATAFOLDER/persistent/ (BundleManager's desktop-player path). streamingAssetsPath is the package's
// StreamingAssets beside this program, copied from the game's StreamingAssets/ (battle maps, blank textures) and config/;
// Resources.path its Resources beside this program, copied from the game's Resources/ (the behaviour trees).
//
// Commands (one a line):
//     show [WINDOW]         the open windows, bottom to top, and each object in them: kind, name, text / sprite /
//                           value, and [hidden] when it is not active in the hierarchy; WINDOW: only the windows whose
//                           name contains it (show Main: MainMediator); in a battle, last, the battlefield's creatures
//                           (show Battlefield): name, uId, camp, cell, hp and max, dead
//     click NAME [N]        click the widget NAME (a button, a checkbox...) in the topmost open window that has an active
//                           one: one frame runs with the mouse button down, then the click (NGUI's, on its release);
//                           N picks the N-th widget of that name as "show" lists them (1 = first)
//     type NAME TEXT        type TEXT into the input NAME (replacing its text)
//     key KEY               press the key KEY (a KeyCode: F1) and run one frame, in which it is down
//     mouse X Y             put the mouse at pixel X,Y of the 1280 x 720 screen (0,0 bottom left) for the clicks that
//                           read where it is (btn_battlefield: the point picked on the battlefield)
//     run N                 run N frames of 1/30 s, paced in real time (network replies come in meanwhile)
//     quit
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        const float FRAME = 1f / 30f;
        // frames run before the first prompt: the launch screen fades in (2 s), then the start screen opens
        const int START_FRAMES = 100;
        const string HELP = "commands: show [WINDOW] | click NAME [N] | type NAME TEXT | key KEY | mouse X Y | run N | quit";

        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            string data = Path.GetFullPath(args.Length > 0 ? args[0] : "PlayerData");
            Application.dataPath = Path.Combine(data, "Data");
            Application.persistentDataPath = Path.Combine(data, "PersistentData");
            Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            Resources.path = Path.Combine(AppContext.BaseDirectory, "Resources");
            Directory.CreateDirectory(Application.persistentDataPath);

            GameObject go = new GameObject("Game");
            go.AddComponent<Game>();
            Run(START_FRAMES);
            Console.Write(Screen.Show(null));
            Console.WriteLine(HELP);

            string line;
            while (!Application.isQuitting && (line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                int n;
                switch (words[0])
                {
                    case "quit":
                        return 0;
                    case "show":
                        Console.Write(Screen.Show(words.Length > 1 ? line.Trim().Substring(4).Trim() : null));
                        break;
                    case "click":
                        if (words.Length < 2 || (words.Length == 3 && !int.TryParse(words[2], out n)))
                        {
                            goto default;
                        }
                        Console.WriteLine(Screen.Click(words[1], words.Length == 3 ? int.Parse(words[2]) : 0));
                        break;
                    case "type":
                        if (words.Length < 2)
                        {
                            goto default;
                        }
                        Console.WriteLine(Screen.Type(words[1], words.Length == 3 ? words[2] : string.Empty));
                        break;
                    case "key":
                        KeyCode key;
                        if (words.Length != 2 || !Enum.TryParse(words[1], out key))
                        {
                            goto default;
                        }
                        Input.PressKey(key);
                        Run(1);
                        Console.WriteLine("pressed " + key);
                        break;
                    case "mouse":
                        float x, y;
                        if (words.Length != 3 || !float.TryParse(words[1], out x) || !float.TryParse(words[2], out y))
                        {
                            goto default;
                        }
                        Input.mousePosition = new Vector3(x, y, 0f);
                        Console.WriteLine("mouse at " + x + "," + y);
                        break;
                    case "run":
                        if (words.Length != 2 || !int.TryParse(words[1], out n) || n < 0)
                        {
                            goto default;
                        }
                        Run(n);
                        Console.WriteLine("ran " + n + " frames (t = " + Time.time.ToString("0.00") + " s)");
                        break;
                    default:
                        Console.WriteLine(HELP);
                        break;
                }
            }
            return 0;
        }

        // n frames of FRAME seconds, each taking at least that long on the clock
        internal static void Run(int n)
        {
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 1; i <= n && !Application.isQuitting; i++)
            {
                PlayerLoop.Frame(FRAME);
                int wait = (int)(i * FRAME * 1000 - clock.ElapsedMilliseconds);
                if (wait > 0)
                {
                    Thread.Sleep(wait);
                }
            }
        }
    }
}
