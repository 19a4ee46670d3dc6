/*
 * Picks a reaction sprite for a game event. The event's type, and for most types its target code,
 * choose a short list of sprite names; one name is drawn at random, and a random sprite is loaded
 * from that name's Resources path. The name-to-path entries live in one static table shared by
 * every instance and filled by the first constructor.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CaldeLix
{
    public class Emotion  {

        private GenderAI gender;
        /// <summary>
        /// Because this is static, one table serves every Emotion; keys are the names used in
        /// GetEmotionSprite and values are Resources paths.
        /// </summary>
        private static Dictionary<string, string> listUrlSprite = new Dictionary<string, string>();
        public Emotion()
        {
            // Later instances return here, since adding the same keys again would make
            // Dictionary.Add throw on duplicates.
            if (listUrlSprite.Count > 0)
                return;
            listUrlSprite.Add("cuoi_mim", "Emotion/Vui/cuoi_mim");
            listUrlSprite.Add("girl_smile", "Emotion/Vui/girl_smile");
            listUrlSprite.Add("nham_hiem", "Emotion/Vui/nham_hiem");
            listUrlSprite.Add("nhe_rang", "Emotion/Vui/nhe_rang");
            listUrlSprite.Add("troll", "Emotion/Vui/troll");
            listUrlSprite.Add("ye", "Emotion/Vui/ye");
            listUrlSprite.Add("clgv", "Emotion/Tuc/clgv");
            listUrlSprite.Add("dkm", "Emotion/Tuc/dkm");
            listUrlSprite.Add("fuck", "Emotion/Tuc/fuck");
            listUrlSprite.Add("hay_doi_day", "Emotion/Tuc/hay_doi_day");
            listUrlSprite.Add("o_o", "Emotion/NgacNhien/o_o");
            listUrlSprite.Add("what_the_fuck", "Emotion/NgacNhien/what_the_fuck");
            listUrlSprite.Add("ngu", "Emotion/CamLang/ngu");
            listUrlSprite.Add("nhin", "Emotion/CamLang/nhin");
            listUrlSprite.Add("meu", "Emotion/Buon/meu");
            listUrlSprite.Add("nan", "Emotion/Buon/nan");
        }

       
        /// <summary>
        /// A null event gives null. Each case fills the candidate list from the event type and, for
        /// most types, e.target. A type or target with no names, such as target 3 for AnTrang,
        /// leaves the list empty, which GetSprite turns into null.
        /// </summary>
        public Sprite GetEmotionSprite(EventHit e)
        {
            if (e == null)
                return null;
            List<string> ls = new List<string>();
            ls.Clear();
            switch (e.type) { 
                // KinhNgac ignores the target and offers either of two names.
                case ActionType.KinhNgac:
                    ls.Add("o_o");
                    ls.Add("what_the_fuck");
                    break;
                case ActionType.AnTrang:
                    switch (e.target)
                    { 
                        // Target 3 is listed but adds nothing, so no sprite is shown.
                        case 3:
                            break;
                        case 1:
                            ls.Clear();
                            ls.Add("ye");
                            ls.Add("troll");
                            ls.Add("nhe_rang");
                            ls.Add("nham_hiem");
                            break;
                        case 2:
                            ls.Clear();
                            ls.Add("what_the_fuck");
                            ls.Add("fuck");
                            ls.Add("hay_doi_day");
                            ls.Add("clgv");
                            
                            break;
                    
                    }
                    break;
                // Only target 1 gets a sprite here; targets 2 and 3 give none.
                case ActionType.NanQua:
                    switch (e.target)
                    { 
                        case 2:
                            break;
                        case 3:
                            break;
                        case 1:
                            ls.Clear();
                            ls.Add("nan");
                            ls.Add("meu");
                            ls.Add("nhin");
                            break;
                    
                    }
                    break;
                case ActionType.ChatBaiDe:
                    switch (e.target)
                    {
                        case 3:
                            break;
                        case 1:
                            ls.Clear();
                            ls.Add("troll");
                            ls.Add("nham_hiem");
                            break;
                        case 2:
                            ls.Clear();
                            ls.Add("clgv");
                            ls.Add("fuck");
                            ls.Add("hay_doi_day");
                            ls.Add("meu");
                            ls.Add("nhin");
                            ls.Add("what_the_fuck");
                           
                            break;

                    }
                    break;
                case ActionType.ThoiHang:
                    switch (e.target) {
                        case 3:
                            break;
                        case 1:
                            ls.Clear();
                            ls.Add("what_the_fuck");
                            ls.Add("clgv");
                            ls.Add("meu");
                            break;
                        case 2:
                            ls.Clear();
                            ls.Add("ye");
                            ls.Add("troll");
                            ls.Add("nham_hiem");
                            ls.Add("nhe_rang");
                            break;
                    }
                    break;
                // These three types share one list per target, and only here does target 3 get
                // names of its own.
                case ActionType.ChatHang:
                case ActionType.ChatHangDe:
                case ActionType.DotCong:
                    switch (e.target)
                    {
                        case 1:
                            ls.Clear();
                            ls.Add("ye");
                            ls.Add("troll");
                            ls.Add("nham_hiem");
                            break; 
                        case 2:
                            ls.Clear();
                            ls.Add("what_the_fuck");
                            ls.Add("clgv");
                            ls.Add("meu");
                            break;
                        case 3:
                            ls.Clear();
                            ls.Add("nhe_rang");
                            ls.Add("o_o");
                            break;
                    }
                    break;
                // TaoCoHang and VoDoi, like KinhNgac, do not look at the target.
                case ActionType.TaoCoHang:
                    ls.Clear();
                    ls.Add("nham_hiem");
                    break;
                case ActionType.VoDoi:
                    ls.Clear();
                    ls.Add("ye");
                    ls.Add("nhe_rang");
                    break;
            }
            return GetSprite(ls);
        }
        /// <summary>
        /// Draws one name uniformly with Random.Range, whose integer upper bound is excluded, loads
        /// every sprite under that name's path and returns one at random. Each name must be a key
        /// in the table, and the indexing expects at least one sprite at its path.
        /// </summary>
        public Sprite GetSprite(List<string> types)
        {
            int sizeList = types.Count;
            if (sizeList == 0)
                return null;
            else
            {
                string type = types[UnityEngine.Random.Range(0, sizeList)];
                Sprite[] ss = Resources.LoadAll<Sprite>(listUrlSprite[type]);
                int sizeSs = ss.Length;
                int index = UnityEngine.Random.Range(0, sizeSs);
                return ss[index];
            }
        }
        
    }
}
