// The start of Jukai: does the host's part on the engine stand-in. It builds a scene as the Unity
// scene held it, then runs one typed step a line: SECONDS [KEY ...] [@X,Y] [~DX,DY].
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Jam.Jukai.Player
{
    public static class Program
    {
        /// <summary>
        /// Each step is cut into frames of 1/30 second, and the time printed after a step is the
        /// total frame count divided by this rate.
        /// </summary>
        public const int FramesPerSecond = 30;

        public static int Main(string[] args)
        {
            // With no argument the site scene runs; any other name than the two is refused with
            // exit code 2 before any input is read.
            string scene = args.Length > 0 ? args[0] : "site";
            if (scene != "site" && scene != "switch")
            {
                Console.Error.WriteLine("unknown scene '{0}': use site or switch", scene);
                return 2;
            }
            run(scene, Console.In);
            return 0;
        }

        /** Builds the scene, runs each step's frames and prints the status line after each step. */
        public static void run(string scene, TextReader input)
        {
            Func<float, string> status = scene == "switch" ? Scenes.buildSwitch() : Scenes.buildSite();
            var mouse = new Vector3(320, 240, 0);
            int frame = 0;
            string line;
            while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                var keys = new List<KeyCode>();
                var motion = new Vector2(0, 0);
                var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                float seconds;
                bool ok = float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
                // A number such as 3 parses as a KeyCode but fails the name check, so only exact
                // key names are taken, and one unreadable word rejects the whole step.
                for (int i = 1; ok && i < words.Length; ++i)
                {
                    string word = words[i];
                    KeyCode key;
                    float x, y;
                    if ((word[0] == '@' || word[0] == '~') && pair(word.Substring(1), out x, out y))
                    {
                        if (word[0] == '@')
                            mouse = new Vector3(x, y, 0);
                        else
                            motion = new Vector2(x, y);
                    }
                    else if (Enum.TryParse(word, out key) && Enum.GetName(key) == word)
                        keys.Add(key);
                    else
                        ok = false;
                }
                // A rejected step runs no frames and prints no status, so the frame count and the
                // time shown stay as they were.
                if (!ok)
                {
                    Console.Error.WriteLine("can't read step '{0}': SECONDS [W|A|S|D|Space|Escape|Mouse0|Mouse1 ...] [@X,Y] [~DX,DY]", line);
                    continue;
                }
                // For example, 0.5 seconds gives 15 frames, while 0 or a negative number still
                // runs one frame.
                int frames = Math.Max(1, (int)Math.Round(seconds * FramesPerSecond));
                for (int i = 0; i < frames && !Engine.QuitRequested; ++i, ++frame)
                {
                    // Keys are held in every frame of the step, so Input.GetKeyUp fires only in
                    // the first frame of a later step that leaves the key out; the motion repeats
                    // in each frame.
                    Engine.SetInput(keys, mouse, motion);
                    Engine.Step(1f / FramesPerSecond);
                }
                Console.WriteLine(status((frame + 0f) / FramesPerSecond));
            }
        }

        /// <summary>
        /// Accepts exactly two invariant-culture numbers split by one comma, so 1,2,3 fails and the
        /// word is refused.
        /// </summary>
        private static bool pair(string text, out float x, out float y)
        {
            var parts = text.Split(',');
            x = y = 0;
            return parts.Length == 2
                && float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
        }
    }
}
