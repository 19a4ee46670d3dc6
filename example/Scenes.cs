using System.Collections.Generic;
using UnityEngine;

namespace BigTwo.Example
{
    /// <summary>
    /// The scenes, as Unity would load them by build index: 0 the splash, 1 MenuStart, 2 Play; Test
    /// (bot against bot) only by its name. Each creates the objects its scripts need and wires the
    /// buttons to the handlers the scene would call.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            Engine.AddScene("Splash", Splash);
            Engine.AddScene("MenuStart", Menu);
            Engine.AddScene("Play", Play);
            Engine.AddScene("Test", Test);
        }

        /// <summary>Commands that belong to one scene (card, swipe, slide, choose).</summary>
        public static bool Command(string command, string arg, string rest)
        {
            return false;
        }

        /// <summary>Lines of state the player sees beside the texts (a match's hand).</summary>
        public static IEnumerable<string> Status()
        {
            yield break;
        }

        private static void Splash()
        {
        }

        private static void Menu()
        {
        }

        private static void Play()
        {
        }

        private static void Test()
        {
            new GameObject("Test").AddComponent<global::Test>();
        }
    }
}
