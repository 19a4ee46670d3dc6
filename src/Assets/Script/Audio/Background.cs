/*
 * Picks a background music track for a time-of-day key ("morning", "afternoon" or "night"). It
 * returns either the track's bare name or its path under Sound/background. The single instance's
 * private constructor fills the shared static table, so the table is ready once that instance has
 * been created.
 */
using System;
using System.Collections.Generic;

namespace Assets.Script.Audio
{
    public class Background
    {
        private const string Url = "Sound/background";
        private static Dictionary<string, List<string>> Day = new Dictionary<string, List<string>>();

        private static readonly Background ThisBackground = new Background();

        private Background()
        {
            Day["morning"] = new List<string>()
            {
                "catchy-comedy-jazz"
            };
            Day["afternoon"] = new List<string>()
            {
                "grenadier-jazz"
            
            };
            Day["night"] = new List<string>()
            {
                "grenadier-jazz"
                
            };
        }

        public static Background GetBackground()
        {
            return ThisBackground;
        }

        public string GetBackgroundAudioName(string day)
        {
            // An unknown key throws KeyNotFoundException. Random.Range with ints excludes the
            // upper bound, so index runs from 0 to size-1.
            var size = Day[day].Count;
            var index = UnityEngine.Random.Range(0, size);
            return Day[day][index];
        }

        public string GetBackgroundAudioUrl(string day)
        {
            var size = Day[day].Count;
            var index = UnityEngine.Random.Range(0, size);
            return Url + "/" + Day[day][index];
        }
    }
}
