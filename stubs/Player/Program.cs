// Stands in for the Unity player: makes the scene objects the client finds by name ("Main Camera",
// "UICanvas" with its 13 layers, "PG_GameTableInScene", "GameLauncher" with the
// GameLauncher.GameLauncher component), sets the application paths and runs the frame loop at a
// steady rate, all on the main thread. It reads typed lines from standard input:
//     click NAME        pointer down, up and click on the active object of that name (Button, Toggle...)
//     type NAME TEXT    sets the text of that object's InputField, then ends the edit
//     frames N          runs N frames (at the steady rate) before the next line is read
//     hold NAME SECONDS pointer down on that object, frames for SECONDS of game time, then up and
//                       click (a long press, as LongPressedButton wants)
//     gui TEXT          presses the button, toggle or toolbar item with that text in an OnGUI pass
//                       (the debug GUI; one gui or guitype line a pass, in order)
//     guitype NAME TEXT types TEXT into the GUI text field of that control name in an OnGUI pass
//     show              prints the active panels under UICanvas with their active Text values,
//                       then what the last OnGUI pass drew
//     quit              ends (so does the end of the input, or Application.Quit)
// Arguments: --persistent DIR (default ./persistent), --streaming DIR (default
// <program>/StreamingAssets), --resources DIR (default <program>/Resources), --fps N (default 30),
// --http-port N (default 8080): the game config it writes into the persistent folder points every
// download at 127.0.0.1 on that port, where stubs/GameServer serves them; --platform NAME (a
// RuntimePlatform, default WindowsPlayer; WindowsEditor shows the settings' log-out button);
// --log-level NAME (the client's LogLevel, default Info; Debug also logs each load-test unit's steps).
// The log goes to standard output.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class Program
    {
        // The layer objects that ViewModuleManager.setUICanvas finds by name, in its order.
        private static readonly string[] s_layerNames =
        {
            "BottomLayer", "NormalLayer1", "NormalLayer1_1", "NormalLayer2", "NormalLayer3", "ChatLayer", "ChatLayer2",
            "TopLayer", "TipsLayer", "PromptLayer", "GuideLayer", "StoryLayer", "LoadingLayer"
        };

        private static int Main(string[] args)
        {
            int fps = 30;
            int httpPort = 8080;
            string logLevel = "Info";
            string persistent = Path.GetFullPath("persistent");
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                if (value == null)
                {
                    return Usage();
                }
                switch (args[i])
                {
                    case "--persistent": persistent = Path.GetFullPath(value); break;
                    case "--streaming": PlayerLoopStandIn.StreamingAssetsPath = Path.GetFullPath(value); break;
                    case "--resources": PlayerLoopStandIn.ResourcesRoot = Path.GetFullPath(value); break;
                    case "--http-port":
                        if (!int.TryParse(value, out httpPort))
                        {
                            return Usage();
                        }
                        break;
                    case "--log-level": logLevel = value; break;
                    case "--platform":
                        RuntimePlatform platform;
                        if (!Enum.TryParse(value, out platform))
                        {
                            return Usage();
                        }
                        PlayerLoopStandIn.Platform = platform;
                        break;
                    case "--fps":
                        if (!int.TryParse(value, out fps) || fps <= 0)
                        {
                            return Usage();
                        }
                        break;
                    default: return Usage();
                }
                i++;
            }
            Setup(persistent, httpPort, logLevel);
            PlayerLoopStandIn.DeltaTime = 1f / fps;

            BuildScene();

            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            Stopwatch clock = Stopwatch.StartNew();
            double period = 1.0 / fps;
            double nextFrame = 0;
            int framesToRun = 0;
            while (!PlayerLoopStandIn.QuitRequested)
            {
                string line;
                if (framesToRun == 0 && lines.TryTake(out line, MillisecondsUntil(clock, nextFrame)))
                {
                    if (!Execute(line.Trim(), ref framesToRun))
                    {
                        break;
                    }
                    continue;
                }
                if (framesToRun == 0 && lines.IsCompleted)
                {
                    break;
                }
                Thread.Sleep(MillisecondsUntil(clock, nextFrame));
                // A late frame moves the schedule on rather than running frames to catch up.
                nextFrame = Math.Max(nextFrame + period, clock.Elapsed.TotalSeconds);
                PlayerLoopStandIn.RunFrame();
                if (framesToRun > 0)
                {
                    framesToRun--;
                }
            }
            Console.WriteLine("[player] quit after " + Time.frameCount + " frames");
            Console.Out.Flush();
            // The client's own threads (sockets, timers) must not keep the process alive.
            Environment.Exit(0);
            return 0;
        }

        private static int MillisecondsUntil(Stopwatch clock, double seconds)
        {
            return (int)Math.Max(0, (seconds - clock.Elapsed.TotalSeconds) * 1000);
        }

        private static int Usage()
        {
            Console.Error.WriteLine("usage: Player [--persistent DIR] [--streaming DIR] [--resources DIR] [--fps N] [--http-port N] [--platform NAME] [--log-level NAME]");
            return 2;
        }

        /// <summary>Sets the persistent folder and writes the local game config that points at 127.0.0.1.</summary>
        public static void Setup(string persistent, int httpPort, string logLevel = "Info")
        {
            Directory.CreateDirectory(persistent);
            PlayerLoopStandIn.PersistentDataPath = persistent;
            string url = "http://127.0.0.1:" + httpPort + "/";
            File.WriteAllText(Path.Combine(persistent, "gameconfig.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<GameConfig>\n"
                + "  <GameConfigUrl>" + url + "gameconfig.xml</GameConfigUrl>\n"
                + "  <VersionListConfigUrl>" + url + "VersionListConfig.xml</VersionListConfigUrl>\n"
                + "  <ServerListUrl>" + url + "ServerListConfig.xml</ServerListUrl>\n"
                + "  <ServerListUrlDev>" + url + "ServerListConfig.xml</ServerListUrlDev>\n"
                + "  <ServerListUrlDebug>" + url + "ServerListConfig.xml</ServerListUrlDebug>\n"
                + "  <LogLevel>" + logLevel + "</LogLevel>\n  <TestEnabled>true</TestEnabled>\n</GameConfig>\n");
        }

        public static void BuildScene()
        {
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();

            GameObject canvas = new GameObject("UICanvas");
            canvas.AddComponent<RectTransform>();
            canvas.AddComponent<Canvas>();
            foreach (string layerName in s_layerNames)
            {
                GameObject layer = new GameObject(layerName);
                layer.AddComponent<RectTransform>();
                layer.transform.SetParent(canvas.transform, false);
            }

            if (File.Exists(Path.Combine(PlayerLoopStandIn.ResourcesRoot, "PG_GameTableInScene.prefab")))
            {
                GameObject table = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("PG_GameTableInScene", typeof(GameObject)));
                table.name = "PG_GameTableInScene";
            }
            else
            {
                new GameObject("PG_GameTableInScene");
            }

            Type launcherType = null;
            try
            {
                Assembly.Load("NetMessageCommon");
                launcherType = Type.GetType("GameLauncher.GameLauncher, NetMessageCommon");
            }
            catch (FileNotFoundException)
            {
            }
            GameObject launcher = new GameObject("GameLauncher");
            if (launcherType == null)
            {
                Console.WriteLine("[player] GameLauncher.GameLauncher not found (NetMessageCommon not loaded): running an empty scene");
                return;
            }
            launcher.AddComponent(launcherType);
        }

        /// <summary>Runs one typed line; false to end.</summary>
        public static bool Execute(string line, ref int framesToRun)
        {
            string[] parts = line.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return true;
            }
            string rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            switch (parts[0])
            {
                case "quit":
                    return false;
                case "frames":
                    if (!int.TryParse(rest, out framesToRun) || framesToRun < 0)
                    {
                        framesToRun = 0;
                        Console.WriteLine("[player] frames N: N must be a number");
                    }
                    break;
                case "show":
                    Show();
                    break;
                case "click":
                    Click(rest);
                    break;
                case "type":
                    string[] nameAndText = rest.Split(new char[] { ' ' }, 2);
                    TypeText(nameAndText[0], nameAndText.Length > 1 ? nameAndText[1] : string.Empty);
                    break;
                case "hold":
                    string[] nameAndSeconds = rest.Split(new char[] { ' ' }, 2);
                    float seconds;
                    if (nameAndSeconds.Length < 2 || !float.TryParse(nameAndSeconds[1], out seconds))
                    {
                        Console.WriteLine("[player] hold NAME SECONDS: SECONDS must be a number");
                        break;
                    }
                    Hold(nameAndSeconds[0], seconds);
                    break;
                case "gui":
                    GUIStandIn.Press(rest);
                    break;
                case "guitype":
                    string[] controlAndText = rest.Split(new char[] { ' ' }, 2);
                    GUIStandIn.Type(controlAndText[0], controlAndText.Length > 1 ? controlAndText[1] : string.Empty);
                    break;
                default:
                    Console.WriteLine("[player] commands: click NAME | type NAME TEXT | hold NAME SECONDS | gui TEXT | guitype NAME TEXT | frames N | show | quit");
                    break;
            }
            return true;
        }

        private static GameObject FindActive(string name)
        {
            GameObject go = name.Length > 0 ? GameObject.Find(name) : null;
            if (go == null)
            {
                Console.WriteLine("[player] no active object named " + name);
            }
            return go;
        }

        /// <summary>Sends pointer down, up and click to the enabled handlers on the object, as a tap does.</summary>
        private static void Click(string name)
        {
            GameObject go = FindActive(name);
            if (go == null)
            {
                return;
            }
            if (go.GetComponents<IPointerClickHandler>().Length == 0)
            {
                Console.WriteLine("[player] " + name + " has no Button or Toggle");
                return;
            }
            PointerEventData eventData = new PointerEventData();
            foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>())
            {
                Send(handler, () => handler.OnPointerDown(eventData));
            }
            foreach (IPointerUpHandler handler in go.GetComponents<IPointerUpHandler>())
            {
                Send(handler, () => handler.OnPointerUp(eventData));
            }
            foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
            {
                Send(handler, () => handler.OnPointerClick(eventData));
            }
        }

        /// <summary>Pointer down, the frames of that long a press, then pointer up and click.</summary>
        private static void Hold(string name, float seconds)
        {
            GameObject go = FindActive(name);
            if (go == null)
            {
                return;
            }
            PointerEventData eventData = new PointerEventData();
            foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>())
            {
                Send(handler, () => handler.OnPointerDown(eventData));
            }
            for (float held = 0f; held <= seconds; held += PlayerLoopStandIn.DeltaTime)
            {
                PlayerLoopStandIn.RunFrame();
            }
            foreach (IPointerUpHandler handler in go.GetComponents<IPointerUpHandler>())
            {
                Send(handler, () => handler.OnPointerUp(eventData));
            }
            foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
            {
                Send(handler, () => handler.OnPointerClick(eventData));
            }
        }

        private static void Send(object handler, Action action)
        {
            Behaviour behaviour = handler as Behaviour;
            if (behaviour != null && !behaviour.isActiveAndEnabled)
            {
                return;
            }
            try
            {
                action();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }

        private static void TypeText(string name, string text)
        {
            GameObject go = FindActive(name);
            if (go == null)
            {
                return;
            }
            InputField field = go.GetComponent<InputField>();
            if (field == null)
            {
                Console.WriteLine("[player] " + name + " has no InputField");
                return;
            }
            try
            {
                field.text = text;
                field.onEndEdit.Invoke(field.text);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }

        /// <summary>Each active panel under UICanvas (in its layer, or straight under the canvas) with its active Text values, then the GUI's last pass.</summary>
        private static void Show()
        {
            GameObject canvas = GameObject.Find("UICanvas");
            if (canvas == null)
            {
                Console.WriteLine("[player] no UICanvas");
                return;
            }
            foreach (Transform child in canvas.transform)
            {
                if (!child.gameObject.activeSelf)
                {
                    continue;
                }
                if (Array.IndexOf(s_layerNames, child.gameObject.name) < 0)
                {
                    ShowPanel(child.gameObject.name, child);
                    continue;
                }
                foreach (Transform panel in child)
                {
                    if (panel.gameObject.activeSelf)
                    {
                        ShowPanel(child.gameObject.name + "/" + panel.gameObject.name, panel);
                    }
                }
            }
            foreach (string drawn in GUIStandIn.Drawn)
            {
                foreach (string line in drawn.Split('\n'))
                {
                    Console.WriteLine("[gui] " + line);
                }
            }
        }

        private static void ShowPanel(string title, Transform panel)
        {
            Console.WriteLine("[show] " + title);
            ShowTexts(panel, 1);
        }

        private static void ShowTexts(Transform t, int depth)
        {
            foreach (Transform child in t)
            {
                if (!child.gameObject.activeSelf)
                {
                    continue;
                }
                Text text = child.gameObject.GetComponent<Text>();
                if (text != null && text.enabled)
                {
                    Console.WriteLine("[show] " + new string(' ', depth * 2) + child.gameObject.name + ": " + text.text.Replace("\n", "\\n"));
                }
                ShowTexts(child, depth + 1);
            }
        }
    }
}
