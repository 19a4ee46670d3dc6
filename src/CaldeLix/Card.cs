/*
 * Turns a card number into a display name made of rank and suit.
 */
using UnityEngine;
namespace CaldeLix
{
    public class Card
    {
        public static string GetName(int MaxCard)
        {
            string s = "";
            string n = "";
            switch (MaxCard % 4)
            {
                case 0: n = "bich"; break;
                case 1: n = "chuong"; break;
                case 2: n = "ro"; break;
                case 3: n = "co"; break;
                case 4: n = "bich"; break;
            }
            // The number divided by four, plus one, gives the rank. For 42, the remainder is 2
            // (ro) and 42/4+1 = 11, so the result is J ro; numbers 0 to 3 give A.
            int k = (MaxCard / 4) + 1;
            switch (k)
            {
                case 11: s =  "J " + n;break;
                case 12: s =  "Q " + n;break;
                case 13: s = "K " + n; break;
                case 1: s =  "A " + n; break;
                default: s =  k.ToString() + " " + n; break;
            }

            return s;
            
        }
    }

}
