/*
 * A game event: an ActionType plus a short target code that Emotion switches on.
 */
using UnityEngine;
namespace CaldeLix
{
    public class EventHit { 
        
        public EventHit(ActionType typ, short t) {
            target = t;
            type = typ;
        }
        public short target;
        public ActionType type;
    }
}
