using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BigTwo.Example
{
    /// <summary>
    /// The scenes, as Unity would load them by build index: 0 the splash, 1 MenuStart, 2 Play; Test
    /// (bot against bot) only by its name. Each creates the objects its scripts need and wires the
    /// buttons to the handlers the scene would call. One file a scene or a part of one.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>Commands that belong to the open scene (card, swipe ...), set by its builder.</summary>
        internal static readonly Dictionary<string, Action<string>> Commands = new Dictionary<string, Action<string>>();

        /// <summary>Lines of state the player sees beside the texts (a match's hand), set by the scene's builder.</summary>
        internal static readonly List<Func<IEnumerable<string>>> StatusLines = new List<Func<IEnumerable<string>>>();

        /// <summary>Names of buttons the host does not list (the cards, which `card N` taps), set by the scene's builder.</summary>
        internal static readonly HashSet<string> QuietButtons = new HashSet<string>();

        public static void Register()
        {
            Engine.AddScene("Splash", () => Open(Splash));
            Engine.AddScene("MenuStart", () => Open(Menu));
            Engine.AddScene("Play", () => Open(Play));
            Engine.AddScene("Test", () => Open(Test));
        }

        private static void Open(Action build)
        {
            Commands.Clear();
            StatusLines.Clear();
            QuietButtons.Clear();
            build();
        }

        public static bool Command(string command, string arg, string rest)
        {
            if (!Commands.TryGetValue(command, out Action<string> run)) return false;
            run((arg + " " + rest).Trim());
            return true;
        }

        public static IEnumerable<string> Status()
        {
            foreach (Func<IEnumerable<string>> lines in StatusLines)
                foreach (string line in lines()) yield return line;
        }

        /// <summary>A private field of a script, read the way a player reads the screen (the ads the AdMob manager holds).</summary>
        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }

        internal static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }

        internal static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
        {
            return Obj(name, parent, active).AddComponent<T>();
        }

        internal static Text Label(string name, Transform parent, string text = "")
        {
            Text label = Add<Text>(name, parent);
            label.text = text;
            return label;
        }

        internal static Button Button(string name, Transform parent, UnityAction onClick, bool active = true)
        {
            Button button = Add<Button>(name, parent, active);
            button.gameObject.AddComponent<Image>();
            button.onClick.AddListener(onClick);
            return button;
        }

        /// <summary>The canvases every screen has: Canvas, CanvasNoti for notices, CanvasOverLay with ContainFadeText.</summary>
        internal static Transform Canvases()
        {
            Obj("CanvasNoti").AddComponent<Canvas>();
            Obj("ContainFadeText", Obj("CanvasOverLay").transform);
            return Obj("Canvas").transform;
        }

        private static void Splash()
        {
            var switcher = Obj("Switcher");
            switcher.AddComponent<Switcher>();
            UnityEngine.Object.DontDestroyOnLoad(switcher);
            Obj("FaderCaller").AddComponent<FaderCaller>();
        }

        private static void Test()
        {
            Obj("Test").AddComponent<global::Test>();
        }
    }
}
