/*
 * Drives the scenes from text commands. The constructor resets the engine, registers and opens a
 * scene, and runs it until it goes idle. Execute turns one command line into a click, typed text,
 * a toggle, a key press, a wait or a scene command, then runs frames until idle again and returns
 * Output. Output compares what is visible now with the snapshot kept in _seen and returns only the
 * new or changed lines, so each call reports what changed since the previous call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace BigTwo.Example
{
    /// <summary>
    /// Does what Unity does with the scripts: opens a scene, runs frames on the simulated clock until
    /// the game waits for the player, delivers the player's commands and tells what changed on screen.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// The last snapshot Output took, keyed by component, or by the line itself for status
        /// lines. Output replaces it on every call; the show command empties it, so the next output
        /// repeats everything visible.
        /// </summary>
        private Dictionary<object, string> _seen = new Dictionary<object, string>();
        private readonly StringBuilder _out = new StringBuilder();

        public Host(string scene = null)
        {
            Engine.Reset();
            Scenes.Register();
            Engine.OpenScene(scene == null ? 0 : Engine.SceneIndex(scene));
            // With no name, index 0 opens. Test runs with no limit so the bots can play a match to
            // the end; any other scene is bounded by 600 on the simulated clock.
            Engine.RunUntilIdle(scene == "Test" ? float.MaxValue : 600);
        }

        public string Execute(string line)
        {
            // At most three parts, so the last keeps its inner spaces: "type Name Big Two Fan"
            // gives arg Name and rest "Big Two Fan".
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            string arg = words.Length > 1 ? words[1] : "";
            string rest = words.Length > 2 ? words[2] : "";
            switch (words[0])
            {
                case "click":
                    Button button = Visible<Button>(arg);
                    // A missing target returns at once, so no frames run and nothing else is
                    // reported for that command.
                    if (button == null) return "nothing named " + arg + " to click\n";
                    button.onClick.Invoke();
                    break;
                case "type":
                    InputField input = Visible<InputField>(arg);
                    if (input == null) return "nothing named " + arg + " to type in\n";
                    input.text = rest;
                    break;
                case "toggle":
                    Toggle toggle = Visible<Toggle>(arg);
                    if (toggle == null) return "nothing named " + arg + " to toggle\n";
                    // Any word other than on, including none, switches the toggle off.
                    toggle.isOn = rest == "on";
                    break;
                case "key":
                    // An unknown key name makes Enum.Parse throw.
                    Input.KeysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                    break;
                case "wait":
                    // The invariant culture makes "wait 0.5" read the same on every machine.
                    Engine.RunFor(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "show":
                    _seen.Clear();
                    break;
                default:
                    // Words the host does not handle go to the scene commands; a false answer is
                    // reported as unknown.
                    if (!Scenes.Command(words[0], arg, rest)) return "unknown command " + words[0] + "\n";
                    break;
            }
            // Runs the frames the command set off, so the returned output already shows their
            // effect.
            Engine.RunUntilIdle();
            return Output();
        }

        /// <summary>The active component of type T on the object named name, if the player can see it.</summary>
        public static T Visible<T>(string name) where T : Component
        {
            // If several objects share the name, the last one found wins. FindObjectsOfType skips
            // inactive objects, so a hidden popup's controls are not found.
            return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().LastOrDefault(c => c.gameObject.name == name);
        }

        /// <summary>Every text and button on screen that is new or changed since the last look.</summary>
        public string Output()
        {
            var now = new Dictionary<object, string>();
            // Disabled and empty texts are skipped; newlines become " / " so each text stays on
            // one output line.
            foreach (Text text in UnityEngine.Object.FindObjectsOfType(typeof(Text)).Cast<Text>().Where(t => t.enabled && t.text != ""))
                now[text] = text.name + ": " + text.text.Replace("\n", " / ");
            // Buttons are listed by name, unless the scene marked that name as quiet.
            foreach (Button button in UnityEngine.Object.FindObjectsOfType(typeof(Button)).Cast<Button>().Where(b => !Scenes.QuietButtons.Contains(b.name)))
                now[button] = "[" + button.name + "]";
            // A status line is its own key, so two identical lines collapse into one and a line
            // prints again only when its text changes.
            foreach (string line in Scenes.Status()) now[line] = line;
            // A text that was hidden and then shown again prints again, because _seen holds only
            // the previous snapshot.
            foreach (var item in now.Where(i => !_seen.TryGetValue(i.Key, out string old) || old != i.Value))
                _out.AppendLine(item.Value);
            foreach (string url in Application.OpenedUrls) _out.AppendLine("opens " + url);
            // Cleared so that each opened link is reported only once.
            Application.OpenedUrls.Clear();
            if (Engine.Quitting) _out.AppendLine("(the game quits)");
            _seen = now;
            string result = _out.ToString();
            _out.Clear();
            return result;
        }
    }
}
