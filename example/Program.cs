using System;
using UnityEngine;

namespace BigTwo.Example
{
    /// <summary>
    /// The game's start: opens the first scene (or the bot-against-bot scene with the argument Test),
    /// then reads one command a line and prints what the player sees change.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var host = new Host(args.Length > 0 ? args[0] : null);
            Console.Write(host.Output());
            string line;
            while (!Engine.Quitting && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                Console.Write(host.Execute(line));
            }
            PlayerPrefs.Save();
        }
    }
}
