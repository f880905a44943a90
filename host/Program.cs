/*
 * Reads a scene name from the command line, builds that scene with its registered builder,
 * activates the returned root and then drives it from standard input. Each line that is neither
 * blank nor a # comment is echoed with "> " and handed to Run. Run advances EngineLoop by fixed
 * frames, feeds touches and keys to Input, operates named UI widgets, sends pause and resume, or
 * prints what is on screen. Widgets are found by name among the EngineLoop.SceneObjects that are
 * active in hierarchy. The session ends on "quit", at end of input or once
 * Application.QuitRequested is set, and application quit is sent after that.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Plays Unity's part: builds the named scene in code, activates it and runs its frames from
    /// commands read on standard input, one a line.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Sixty steps per simulated second, so "frames 60" advances one second of game time.
        /// </summary>
        const float FrameStep = 1f / 60f;
        /// <summary>
        /// Printed whenever Run returns false: an unknown command, a missing word or an argument
        /// that does not parse.
        /// </summary>
        const string Usage = "usage: frames N | down ID X Y | move ID X Y | up ID | key NAME | click NAME | "
            + "toggle NAME on|off | slide NAME VALUE | drag NAME DX | pause | resume | screen | where NAME | quit";

        /// <summary>
        /// The keys are the accepted SCENE words. Each value builds its scene and returns the root
        /// that Main activates.
        /// </summary>
        static readonly Dictionary<string, Func<GameObject>> Scenes = new Dictionary<string, Func<GameObject>>
        {
            { "downhill", DownHillScene.Build },
            { "piratehunt", PirateHuntScene.Build },
            { "idlekitchen", IdleKitchenScene.Build },
            { "testgame", TestGameScene.Build },
            { "benchmark", BenchmarkScene.Build },
            { "depthmap", DepthMapScene.Build },
        };

        public static int Main(string[] args)
        {
            // Exactly one argument is accepted, and it must be a key of Scenes. Anything else
            // prints the list and exits with code 2.
            if (args.Length != 1 || !Scenes.ContainsKey(args[0]))
            {
                Console.WriteLine("usage: Host SCENE   (SCENE: " + string.Join(", ", Scenes.Keys) + ")");
                return 2;
            }
            // Float parsing, and the printing of vectors and numbers, then use '.' whatever the
            // machine's locale is. int.Parse and Vector3.ToString rely on this current culture.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // The portrait size is set before the scene is built, so scene code sees 1080x1920
            // from its first read.
            Screen.width = 1080;
            Screen.height = 1920;
            // Building and activating are separate steps, and the root only becomes active once
            // every builder call has returned.
            GameObject root = Scenes[args[0]]();
            root.SetActive(true);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // A null separator array splits on any whitespace, and RemoveEmptyEntries drops
                // the empty words between runs of spaces.
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }
                // "quit" is not echoed. It leaves the loop straight away, like end of input.
                if (words[0] == "quit")
                {
                    break;
                }
                // The echo comes first, so any output the command produces follows its own line.
                Console.WriteLine("> " + line.Trim());
                if (!Run(words))
                {
                    Console.WriteLine(Usage);
                }
                // Checked after every command, so a script that asks to quit ends the session even
                // if more input is waiting.
                if (Application.QuitRequested)
                {
                    break;
                }
            }
            // Reached on every way out of the loop: quit, end of input or a quit request.
            EngineLoop.SendApplicationQuit();
            return 0;
        }

        /// <summary>
        /// Dispatches on the first word and returns true when the command was recognised, and false
        /// for usage. Words beyond those a command reads are ignored. For example, "down 0 540 960"
        /// puts touch 0 at (540, 960).
        /// </summary>
        static bool Run(string[] w)
        {
            try
            {
                switch (w[0])
                {
                    case "frames":
                        int count = int.Parse(w[1]);
                        // The loop stops early if a frame requests quit, so "frames 600" may run
                        // fewer frames.
                        for (int i = 0; i < count && !Application.QuitRequested; i++)
                        {
                            EngineLoop.RunFrame(FrameStep);
                        }
                        return true;
                    case "down":
                    // "down" and "move" both just set the touch position, so they have the same
                    // effect.
                    case "move":
                        Input.SetTouch(int.Parse(w[1]), new Vector2(Number(w[2]), Number(w[3])));
                        return true;
                    case "up":
                        Input.RemoveTouch(int.Parse(w[1]));
                        return true;
                    case "key":
                        // The name is matched without regard to case, so "space" works. An unknown
                        // name throws ArgumentException, which leads to usage.
                        Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                        return true;
                    case "click":
                        Button button = Find<Button>(w[1]);
                        // A button that is not interactable is reported but not pressed. The
                        // command still counts as handled.
                        if (button.interactable)
                        {
                            Safely(() => button.onClick.Invoke());
                        }
                        else
                        {
                            Console.WriteLine("button " + w[1] + " is not interactable");
                        }
                        return true;
                    case "toggle":
                        Toggle toggle = Find<Toggle>(w[1]);
                        // Only the exact word "on" turns the toggle on, and any other word turns
                        // it off.
                        Safely(() => toggle.isOn = w[2] == "on");
                        return true;
                    case "slide":
                        Slider slider = Find<Slider>(w[1]);
                        // Parsed outside Safely, so a bad number reaches Run's handler and prints
                        // usage instead of being logged as a script error.
                        float value = Number(w[2]);
                        Safely(() => slider.value = value);
                        return true;
                    case "drag":
                        // Unlike click, toggle and slide, a drag is not wrapped in Safely.
                        Find<ScrollRect>(w[1]).Drag(Number(w[2]));
                        return true;
                    case "pause":
                    case "resume":
                        EngineLoop.SendApplicationPause(w[0] == "pause");
                        return true;
                    case "screen":
                        PrintScreen();
                        return true;
                    case "where":
                        Transform t = Find<Transform>(w[1]);
                        // Without a camera tagged MainCamera the screen point is printed as zero.
                        Vector3 screen = Camera.main != null ? Camera.main.WorldToScreenPoint(t.position) : Vector3.zero;
                        Console.WriteLine(w[1] + " at " + t.position + " screen " + screen);
                        return true;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                // A missing word (index), a bad number (format) or a bad key name (argument) means
                // the command was malformed.
                return false;
            }
            catch (InvalidOperationException e)
            {
                // Prints, for example, Find's "no active Button named X" and returns true, so
                // usage is not printed as well.
                Console.WriteLine(e.Message);
                return true;
            }
            // Reached for any first word that matches no case.
            return false;
        }

        /// <summary>
        /// A script's exception in a UI callback is logged and play goes on, as in Unity.
        /// </summary>
        static void Safely(Action action)
        {
            try
            {
                // Invoking a click or setting isOn or value runs the widget's listeners, so their
                // exceptions land in this catch.
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        static float Number(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        static IEnumerable<GameObject> Active()
        {
            // Objects that are inactive themselves or sit under an inactive parent are skipped by
            // both Find and PrintScreen.
            return EngineLoop.SceneObjects.Where(go => go.activeInHierarchy);
        }

        static T Find<T>(string name) where T : Component
        {
            foreach (GameObject go in Active())
            {
                // An object with the right name but without a T is passed over. When names repeat,
                // the first match in SceneObjects order wins.
                T component = go.name == name ? go.GetComponent<T>() : null;
                if (component != null)
                {
                    return component;
                }
            }
            // Run catches this exception and prints its message.
            throw new InvalidOperationException("no active " + typeof(T).Name + " named " + name);
        }

        static void PrintScreen()
        {
            // Each active object prints one line per kind of widget it carries, so an object with
            // both a Text and a Button gives two lines.
            foreach (GameObject go in Active())
            {
                Text text = go.GetComponent<Text>();
                TextMesh mesh = go.GetComponent<TextMesh>();
                TMPro.TextMeshPro pro = go.GetComponent<TMPro.TextMeshPro>();
                Button button = go.GetComponent<Button>();
                Toggle toggle = go.GetComponent<Toggle>();
                Slider slider = go.GetComponent<Slider>();
                RawImage image = go.GetComponent<RawImage>();
                if (text != null) Console.WriteLine("text " + go.name + ": " + text.text);
                if (mesh != null) Console.WriteLine("textmesh " + go.name + ": " + mesh.text);
                if (pro != null) Console.WriteLine("textmeshpro " + go.name + ": " + pro.text);
                if (button != null) Console.WriteLine("button " + go.name + (button.interactable ? "" : " (not interactable)"));
                if (toggle != null) Console.WriteLine("toggle " + go.name + ": " + (toggle.isOn ? "on" : "off"));
                if (slider != null) Console.WriteLine("slider " + go.name + ": " + slider.value.ToString(CultureInfo.InvariantCulture));
                // Shows the texture's size, for example "256x256", or "none" when no texture is
                // set.
                if (image != null) Console.WriteLine("rawimage " + go.name + ": "
                    + (image.texture == null ? "none" : image.texture.width + "x" + image.texture.height));
            }
            // Boxes drawn through GUI are listed after all scene objects.
            foreach (string box in GUI.Boxes)
            {
                Console.WriteLine("gui " + box);
            }
        }
    }
}
