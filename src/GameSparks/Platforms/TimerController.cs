/*
 * Drives registered timers from a shared clock. Each Update measures the UTC ticks since the
 * previous call and passes that delta to every timer in the list.
 */
using System.Collections.Generic;
using System;

namespace GameSparks.Platforms
{
    public class TimerController
    {
        private List<IControlledTimer> timers = new List<IControlledTimer>();

        private long timeOfLastUpdate;

        public void Initialize()
        {
            // Must run before the first Update, or that first delta counts from tick zero.
            timeOfLastUpdate = DateTime.UtcNow.Ticks;
        }

        public void Update()
        {
            long diff = DateTime.UtcNow.Ticks  - timeOfLastUpdate;
            timeOfLastUpdate += diff;

            // A copy is walked, so a callback may Stop its timer (removing it from the list).
            foreach (IControlledTimer timer in timers.ToArray())
                timer.Update(diff);
        }

        public void AddTimer(IControlledTimer timer)
        {
            timers.Add(timer);
        }

        public void RemoveTimer(IControlledTimer timer)
        {
            timers.Remove(timer);
        }

    }
}
