// The host: plays Unity's part for the game assembly. It runs the initialise hooks, registers the Resources the
// code loads, builds the scene objects in code with the fields a scene file would set, loads the scene, then
// reads typed commands from standard input until EOF or `quit`.
using System;
using System.Globalization;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        const string Help = "commands: wait SECONDS | click NAME | touch X Y | drag X1 Y1 X2 Y2 [SECONDS] | show | pause | resume | quit";

        public static int Main(string[] args)
        {
            HostScene.Load();
            Console.WriteLine("host ready; " + Help);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                if (!Run(line)) break;
            }
            EngineHost.ApplicationQuit();
            return 0;
        }

        /// <summary>A finger on the screen at position: as on a phone, it is touch 0 and the mouse's left button.</summary>
        static void Press(Vector2 position)
        {
            EngineHost.SetMouse(position, true);
            EngineHost.SetTouches(new Touch { fingerId = 0, position = position });
        }

        static void Release(Vector2 position)
        {
            EngineHost.SetMouse(position, false);
            EngineHost.SetTouches();
        }

        /// <summary>Runs one typed command; false when the host should stop.</summary>
        public static bool Run(string line)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float F(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
            try
            {
                switch (words[0])
                {
                    case "wait": EngineHost.Step(F(1)); break;
                    case "click":
                        var name = line.Substring(line.IndexOf(' ') + 1).Trim();
                        if (!EngineHost.Click(name)) Console.WriteLine("no active, interactable button named '" + name + "'");
                        EngineHost.Frame();
                        break;
                    case "touch":
                        Press(new Vector2(F(1), F(2)));
                        EngineHost.Frame();
                        Release(new Vector2(F(1), F(2)));
                        EngineHost.Frame();
                        break;
                    case "drag":
                        var from = new Vector2(F(1), F(2));
                        var to = new Vector2(F(3), F(4));
                        var seconds = words.Length > 5 ? F(5) : 1f;
                        var frames = Math.Max(1, (int)(seconds / EngineHost.FrameTime));
                        for (var i = 0; i <= frames; i++)
                        {
                            Press(Vector2.Lerp(from, to, (float)i / frames));
                            EngineHost.Frame();
                        }
                        Release(to);
                        EngineHost.Frame();
                        break;
                    case "show": Console.Write(EngineHost.Describe()); break;
                    case "pause": EngineHost.ApplicationFocus(false); EngineHost.ApplicationPause(true); break;
                    case "resume": EngineHost.ApplicationPause(false); EngineHost.ApplicationFocus(true); break;
                    case "quit": return false;
                    default: Console.WriteLine(Help); break;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine(Help);
            }
            return true;
        }
    }
}
