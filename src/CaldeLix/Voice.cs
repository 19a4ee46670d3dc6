/*
 * Chooses voice clips for a seat. The constructor fixes English or Vietnamese from the saved
 * language setting and fills a table of Resources paths for rank calls and combination names. The
 * GetVoiceAudio overloads map an event or a played combination to keys in that table. Single keys
 * are resolved by GetAudio to one random clip, while pairs, triples and quads go through Merge2,
 * which builds several paths and loads one clip per path, in order, through Combine.
 */
using System.Collections.Generic;
using UnityEngine;
namespace CaldeLix
{
    public class Voice {
        
        private GenderAI gender;
        
        private string Language = "English";
        public Voice(GenderAI g)
        {
            gender = g;
            // Only the stored value english selects English; any other value falls back to
            // Vietnamese.
            switch(ZPlayerPrefs.GetString("language"))
            {
                case "english":
                    Language = "English";
                    break;
                case "vietnamese":
                    Language = "Vietnamese";
                    break;
                default:
                    Language = "Vietnamese";
                    break;
            }
            // Every path embeds the language chosen above and is built only here, so a later
            // language change needs a new Voice.
            listUrlAudio.Add("3", "Voice/KeuLoaiBai/" + Language + "/2-A/3");
            listUrlAudio.Add("4", "Voice/KeuLoaiBai/" + Language + "/2-A/4");
            listUrlAudio.Add("5", "Voice/KeuLoaiBai/" + Language + "/2-A/5");
            listUrlAudio.Add("6", "Voice/KeuLoaiBai/" + Language + "/2-A/6");
            listUrlAudio.Add("7", "Voice/KeuLoaiBai/" + Language + "/2-A/7");
            listUrlAudio.Add("8", "Voice/KeuLoaiBai/" + Language + "/2-A/8");
            listUrlAudio.Add("9", "Voice/KeuLoaiBai/" + Language + "/2-A/9");
            listUrlAudio.Add("10", "Voice/KeuLoaiBai/" + Language + "/2-A/10");
            listUrlAudio.Add("j", "Voice/KeuLoaiBai/" + Language + "/2-A/j");
            listUrlAudio.Add("q", "Voice/KeuLoaiBai/" + Language + "/2-A/q");
            listUrlAudio.Add("k", "Voice/KeuLoaiBai/" + Language + "/2-A/k");
            listUrlAudio.Add("a", "Voice/KeuLoaiBai/" + Language + "/2-A/a");
            listUrlAudio.Add("2", "Voice/KeuLoaiBai/" + Language + "/2-A/2");
            listUrlAudio.Add("at", "Voice/KeuLoaiBai/" + Language + "/2-A/at");
            listUrlAudio.Add("ka", "Voice/KeuLoaiBai/" + Language + "/2-A/ka");
            listUrlAudio.Add("qi", "Voice/KeuLoaiBai/" + Language + "/2-A/qi");
            listUrlAudio.Add("3_thang", "Voice/KeuLoaiBai/" + Language + "/prefix/Triple");
            listUrlAudio.Add("doi", "Voice/KeuLoaiBai/" + Language + "/prefix/Pair");
            listUrlAudio.Add("tu_quy", "Voice/KeuLoaiBai/" + Language + "/prefix/FourOfAKind");
            listUrlAudio.Add("dragon", "Voice/KeuLoaiBai/" + Language + "/prefix/Dragon");
            listUrlAudio.Add("flush", "Voice/KeuLoaiBai/" + Language + "/prefix/Flush");
            listUrlAudio.Add("full_house", "Voice/KeuLoaiBai/" + Language + "/prefix/FullHouse");
            listUrlAudio.Add("straight", "Voice/KeuLoaiBai/" + Language + "/prefix/Straight");
            listUrlAudio.Add("straight_flush", "Voice/KeuLoaiBai/" + Language + "/prefix/StraightFlush");
            listUrlAudio.Add("cho_qua", "Voice/ChoQua/" + Language);

		}


        /// <summary>
        /// Only ChoQua and AnTrang add a key; the other listed types and any unlisted type leave
        /// the list empty and give null.
        /// </summary>
        public AudioClip[] GetVoiceAudio(EventHit e)
        {
            if (e == null)
                return null;
            List<string> ls = new List<string>();
            ls.Clear();
            switch (e.type) { 
                case ActionType.ChoQua:
                    ls.Add("cho_qua");
                  
                    break;
                case ActionType.AnTrang:
                    ls.Add("dragon");
                    break;
                case ActionType.ChatHang:
                    break;
                case ActionType.ChatHangDe:
                    break;
                case ActionType.ChatBaiDe:
                    break;
                case ActionType.DotCong:
                    break;
                case ActionType.BaBichDanhTruoc:
                    break;
                case ActionType.NhatDanhTruoc:
                    break;
                case ActionType.KinhNgac:
                    break;
            }
            return GetAudio(ls);
        }
        /// <summary>
        /// Instance field initializers run before the constructor body, so this table already
        /// exists, empty, when the constructor fills it; each Voice gets its own table.
        /// </summary>
        private Dictionary<string, string> listUrlAudio = new Dictionary<string, string>();
        /// <summary>
        /// Returns a single random clip for one key, or several clips from Merge2 for pairs,
        /// triples and quads. A type that adds no key gives null.
        /// </summary>
        public AudioClip[] GetVoiceAudio(HitCard hitCard)
        {
            Debug.Log("Get voice: "+BigTwo.GameRules.GetName(hitCard));
            List<string> ls = new List<string>();
            ls.Clear();
            switch (hitCard.Type) {
                case (int)CardType.AnTrang:
                    ls.Add("dragon");
                    break;

            }
            // For a Vietnamese male voice, Random.Range(0, 2) is 0 or 1, so half the time the
            // dragon call is returned at once.
            if (ls.Count > 0 && Language == "Vietnamese" && gender == GenderAI.Nam)
            {
                if (UnityEngine.Random.Range(0, 2) < 1)
                   return GetAudio(ls);
            }
            // Drops the dragon key for English or female voices. For a Vietnamese male voice that
            // missed the draw, the key stays in the list beside any key added below.
            if (Language != "Vietnamese" ||gender == GenderAI.Nu)
                ls.Clear();


			switch (hitCard.Type) {
                case (int)CardType.MotBai:
                    // Ranks from jack up are matched by their four numbers each. Lower cards map
                    // by MaxCard/4+3, so numbers 0 to 3 give 3 and 28 to 31 give 10.
                    if (hitCard.MaxCard >= 32 && hitCard.MaxCard <= 35)
                        ls.Add("j");
                    else if (hitCard.MaxCard >= 36 && hitCard.MaxCard <= 39)
                        ls.Add("q");
                    else if (hitCard.MaxCard >= 40 && hitCard.MaxCard <= 43)
                        ls.Add("k");
                    else if (hitCard.MaxCard >= 44 && hitCard.MaxCard <= 47)
                        ls.Add("a");
                    else if (hitCard.MaxCard >= 48 && hitCard.MaxCard <= 51)
                        ls.Add("2");
                    else
                        ls.Add("" + (hitCard.MaxCard / 4 + 3));
                    break;
                // Pairs, triples and quads return at once: a prefix clip followed, in most cases,
                // by a rank clip.
                case (int)CardType.DoiNho:
                    return Merge2(hitCard);
                   
                case (int)CardType.BaLa:
                    return Merge2(hitCard);
                   
                case (int)CardType.Tu:
                    return Merge2(hitCard);
                case (int)CardType.Sanh:
                    ls.Add("straight");
                    break;
                case (int)CardType.Thung:
                    ls.Add("flush");
                    break;
                case (int)CardType.CaiLung:
                    ls.Add("full_house");
                    break;
                case (int)CardType.TuQuy:
                    ls.Add("tu_quy");
                    break;
                case (int)CardType.ThungPhaSanh:
                    ls.Add("straight_flush");
                    break;

            }
            return GetAudio(ls);
        }
        /// <summary>
        /// Unknown keys give null. Otherwise every clip under the key's path is loaded, and one
        /// chosen at random is wrapped in a one-element array.
        /// </summary>
        public AudioClip[] GetAudio(List<string> types)
        {
            int sizeList = types.Count;
            if (sizeList == 0)
                return null;
            else
            {
                string type = types[UnityEngine.Random.Range(0, sizeList)];
                if (!listUrlAudio.ContainsKey(type))
                    return null;
                AudioClip[] ss = Resources.LoadAll<AudioClip>(listUrlAudio[type]);
                int sizeSs = ss.Length;
                int index = UnityEngine.Random.Range(0, sizeSs);

                return new AudioClip[1] { ss[index] };
            }
        }
        /// <summary>
        /// Builds full paths, not keys: first the prefix path for the kind, then the value at
        /// position MaxCard/4 of the table's values copied into an array. Quads add the rank path
        /// only in Vietnamese. A type with no case yields an empty array, not null.
        /// </summary>
        public AudioClip[] Merge2(HitCard hit)
        {
            List<string> ls = new List<string>();
            int rank = hit.MaxCard / 4;
            string[] str = new string[listUrlAudio.Values.Count];
            listUrlAudio.Values.CopyTo(str, 0);
            switch (hit.Type)
            {
                case (int)CardType.DoiNho:
                    ls.Add(listUrlAudio["doi"]);
                    ls.Add(str[rank]);
                    Debug.Log(listUrlAudio["doi"]);
                    Debug.Log(str[rank]);
                    break;
                case (int)CardType.BaLa:
                    ls.Add(listUrlAudio["3_thang"]);
                    ls.Add(str[rank]);
                    break;
                case (int)CardType.Tu:
                    ls.Add(listUrlAudio["tu_quy"]);
                    if (Language == "Vietnamese")
                       ls.Add(str[rank]);
                    break;
            }
            Debug.Log("Get voice: " + BigTwo.GameRules.GetName(hit)+ " count: "+ str.Length+" type: "+rank);
            return Combine(ls);

        }
        /// <summary>
        /// Gives one path per card of a run, ending at the highest rank. For example, MaxCard 30
        /// with three cards gives first 7 and positions 5, 6 and 7.
        /// </summary>
        public AudioClip[] MergeDay(HitCard hit)
        {
            List<string> ls = new List<string>();
            int first = hit.MaxCard / 4;
            int n = hit.ListCard.Count;
            string[] str = new string[listUrlAudio.Values.Count];
            listUrlAudio.Values.CopyTo(str,0);
            for (int i = first - n + 1; i <= first; i++) {
                ls.Add(str[i]);
            }
            return Combine(ls);
        } 
        /// <summary>
        /// Works like MergeDay but with one step per pair, each preceded by the pair prefix. Six
        /// cards with MaxCard 30 give positions 5 to 7, six paths in all.
        /// </summary>
        public AudioClip[] MergeDoiThong(HitCard hit)
        {
            List<string> ls = new List<string>();
            int first = hit.MaxCard / 4;
            int n = hit.ListCard.Count/2;
            string[] str = new string[listUrlAudio.Values.Count];
            listUrlAudio.Values.CopyTo(str, 0);
            for (int i = first - n + 1; i <= first; i++)
            {
                ls.Add(listUrlAudio["doi"]);
                ls.Add(str[i]);
            }
            return Combine(ls);
        } 
        /// <summary>
        /// Loads one clip per path with Resources.Load, keeping list order; the array always has
        /// the list's length.
        /// </summary>
        public AudioClip[] Combine(List<string> ls)
        { 
            AudioClip[] launch = new AudioClip[ls.Count];
            
            for (int i = 0; i < launch.Length; i++)
            {
                launch[i] = Resources.Load<AudioClip>(ls[i]);
                Debug.Log("Voice name: "+ launch[i].name);
            }

            return launch;

        } 
    }
}
