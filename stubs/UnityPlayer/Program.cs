// The console player: stands in for the Unity player on an Android device (the Unity engine is not available here).
// It registers the loader scene, loads it, runs frames and feeds taps, the joystick and the back key from
// commands read on standard input; `help` lists them.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using BlackHole.Car;
using BlackHole.Global;
using BlackHole.Player;
using lygame;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityPlayer
{
    public static class Program
    {
        private const string Help =
@"commands:
  click PATH          tap the button at PATH (paths as `screen` prints them; NAME#2 is the second of that name)
  type PATH TEXT      type TEXT into the input field at PATH
  slide PATH VALUE    move the slider at PATH to VALUE
  toggle PATH         tap the toggle at PATH
  move X Y            hold the joystick at X Y (each -1..1; move 0 0 lets go)
  wait SECONDS        run SECONDS of game time (60 frames a second)
  back                press Android's back key
  confirm yes|no      answer the exit confirm
  screen              show the open panels, the audio sources, the last toast and a round's holes and cars
  quit                end the player
  help                this list";

        public static void Main()
        {
            Console.OutputEncoding = Encoding.UTF8;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            string logPath = Path.GetFullPath(Environment.GetEnvironmentVariable("UNITY_LOG") ?? Path.Combine(".blackhole", "player.log"));
            Directory.CreateDirectory(Path.GetDirectoryName(logPath));
            var log = new StreamWriter(logPath, false, Encoding.UTF8) { AutoFlush = true };
            UnityEngine.Debug.Sink = line => log.WriteLine(line);

            Host.SetPlatform(RuntimePlatform.Android);
            Host.RegisterScene(AppConst.loaderSceneName, () => new GameObject("GameLoader").AddComponent<GameLoader>());
            SceneManager.LoadScene(AppConst.loaderSceneName);
            Host.Step();
            Console.WriteLine("player started; type `help` for the commands");

            string line;
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (Console.IsInputRedirected && line.Trim().Length > 0)
                {
                    Console.WriteLine("> " + line);
                }
                try
                {
                    Run(line.Trim());
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
            Console.WriteLine("player ended");
        }

        private static void Run(string line)
        {
            string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0] : "";
            string rest = words.Length > 1 ? words[1].Trim() : "";
            switch (command)
            {
                case "":
                    return;
                case "help":
                    Console.WriteLine(Help);
                    return;
                case "screen":
                    Console.Write(Screen());
                    return;
                case "quit":
                    Application.Quit();
                    return;
                case "wait":
                    // Seconds become whole frames at 60 a second and are rounded. For example, 0.5
                    // gives 30 frames and 0.01 gives Math.Round(0.6) = 1 frame.
                    int frames = (int)Math.Round(float.Parse(rest) * 60);
                    for (int i = 0; i < frames && !Host.QuitRequested; i++)
                    {
                        Host.Step();
                    }
                    return;
                case "click":
                    Button button = Find<Button>(rest);
                    if (!button.interactable)
                    {
                        throw new InvalidOperationException(rest + " is not interactable");
                    }
                    // A click here calls the button's listeners directly after the interactable
                    // check. In Unity a tap reaches the button through the EventSystem's pointer
                    // events.
                    button.onClick.Invoke();
                    break;
                case "toggle":
                    Toggle toggle = Find<Toggle>(rest);
                    toggle.isOn = !toggle.isOn;
                    break;
                case "type":
                case "slide":
                    int space = rest.LastIndexOf(' ');
                    string path = command == "type" ? rest.Split(' ')[0] : rest.Substring(0, space);
                    string value = command == "type" ? rest.Substring(path.Length).Trim() : rest.Substring(space + 1);
                    if (command == "type")
                    {
                        Find<InputField>(path).text = value;
                    }
                    else
                    {
                        Find<Slider>(path).value = float.Parse(value);
                    }
                    break;
                case "move":
                    string[] xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    Host.SetAxis("Horizontal", Mathf.Clamp(float.Parse(xy[0]), -1, 1));
                    Host.SetAxis("Vertical", Mathf.Clamp(float.Parse(xy[1]), -1, 1));
                    break;
                case "back":
                    Host.PressKey(KeyCode.Escape);
                    break;
                case "confirm":
                    if (!LyGames.AnswerExitConfirm(rest == "yes"))
                    {
                        throw new InvalidOperationException("no confirm is open");
                    }
                    break;
                default:
                    throw new InvalidOperationException("unknown command `" + command + "`; type `help`");
            }
            Host.Step();
        }

        /// <summary>
        /// PATH starts with the name of an active object (a panel as `screen` prints it), then names below it; NAME#N is
        /// the Nth active child of that name.
        /// </summary>
        private static T Find<T>(string path) where T : Component
        {
            string[] parts = path.Split('/');
            foreach (Transform start in Host.RootObjects.SelectMany(r => r.GetComponentsInChildren<Transform>()).Where(t => t.name == parts[0]))
            {
                Transform t = start;
                foreach (string part in parts.Skip(1))
                {
                    string[] nameAndIndex = part.Split('#');
                    int index = nameAndIndex.Length > 1 ? int.Parse(nameAndIndex[1]) : 1;
                    t = t?.Cast<Transform>().Where(c => c.name == nameAndIndex[0] && c.gameObject.activeSelf).Skip(index - 1).FirstOrDefault();
                }
                T found = t?.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            throw new InvalidOperationException("no active " + typeof(T).Name + " at " + path);
        }

        private static string Screen()
        {
            var s = new StringBuilder();
            GameObject ui = GameObject.Find("UIController");
            s.AppendLine("== panels ==");
            if (ui != null)
            {
                foreach (Transform child in ui.transform)
                {
                    bool layer = child.name == "Bottom" || child.name == "Middle" || child.name == "Top";
                    foreach (Transform panel in layer ? child.Cast<Transform>() : new[] { child })
                    {
                        if (panel.gameObject.activeInHierarchy)
                        {
                            s.AppendLine("[" + (layer ? child.name : "-") + "] " + panel.name);
                            Describe(panel, panel.name, s);
                        }
                    }
                }
            }
            s.AppendLine("== audio ==");
            GameObject sound = GameObject.Find("SoundManager");
            foreach (AudioSource source in sound == null ? new AudioSource[0] : sound.GetComponentsInChildren<AudioSource>())
            {
                s.AppendLine(source.name + ": " + (source.isPlaying
                    ? source.clip.name + (source.loop ? " (loop)" : "") + " volume " + source.volume
                    : "silent, volume " + source.volume));
            }
            s.AppendLine("== toast ==");
            s.AppendLine(LyGames.LastToast ?? "-");
            BlackHoleCtrl[] holes = UnityEngine.Object.FindObjectsOfType<BlackHoleCtrl>();
            if (holes.Length > 0)
            {
                s.AppendLine("== holes ==");
            }
            foreach (BlackHoleCtrl hole in holes)
            {
                HoleData data = hole.HoleData;
                Sprite skin = hole.GetComponentInChildren<SpriteRenderer>()?.sprite;
                Vector3 p = hole.transform.position;
                s.AppendLine($"{hole.name} {data.PlayerName}: level {data.CurrentHoleLevel}, score {data.CurrentScore_Total}, " +
                             $"kills {data.CurrentKillCount_Total}, {hole.BlackHoleState}, skin {skin?.name ?? "-"}, at ({p.x:F1}, {p.z:F1})");
            }
            CarSelfCtrl[] cars = UnityEngine.Object.FindObjectsOfType<CarSelfCtrl>();
            if (cars.Length > 0)
            {
                s.AppendLine("== cars driving ==");
            }
            foreach (CarSelfCtrl car in cars)
            {
                s.AppendLine($"{car.name} from {car.transform.parent.name} at ({car.transform.position.x:F1}, {car.transform.position.z:F1})");
            }
            return s.ToString();
        }

        /// <summary>The active texts, images, buttons, sliders, toggles and input fields below a panel.</summary>
        private static void Describe(Transform t, string path, StringBuilder s)
        {
            foreach (Component c in t.GetComponents<Component>())
            {
                switch (c)
                {
                    case Text text when text.enabled && text.text.Length > 0:
                        s.AppendLine("  " + path + ": " + text.text.Replace("\n", " / "));
                        break;
                    case Image image when image.enabled:
                        s.AppendLine("  " + path + " [image" + (image.color != Color.white ? " " + image.color : "") + "]");
                        break;
                    case Button button:
                        s.AppendLine("  " + path + " [button" + (button.interactable ? "" : ", disabled") + "]");
                        break;
                    case Slider slider:
                        s.AppendLine("  " + path + " [slider " + slider.value.ToString("0.00") + "]");
                        break;
                    case Toggle toggle:
                        s.AppendLine("  " + path + " [toggle " + (toggle.isOn ? "on" : "off") + "]");
                        break;
                    case InputField input:
                        s.AppendLine("  " + path + " [input \"" + input.text + "\"]");
                        break;
                }
            }
            Transform[] active = t.Cast<Transform>().Where(c => c.gameObject.activeSelf).ToArray();
            foreach (Transform child in active)
            {
                Transform[] named = active.Where(c => c.name == child.name).ToArray();
                Describe(child, path + "/" + child.name + (named.Length > 1 ? "#" + (Array.IndexOf(named, child) + 1) : ""), s);
            }
        }
    }
}
