/*
 * Static holder for the played combinations and their count, which Update overwrites together.
 */
using UnityEngine;

namespace CaldeLix
{
    public class Enviroment {
        public static HitCard[] listHitCard;
        public static int countHit = 0;

        public static void Update(HitCard[] l, int c)
        {
            listHitCard = l;
            countHit = c;
        }


    }
}
