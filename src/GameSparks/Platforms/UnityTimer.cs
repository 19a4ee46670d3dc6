/*
 * Timer run by a TimerController. SetController registers it, Initialize arms it with an interval
 * and a callback, and each controller Update feeds it elapsed ticks until Stop unregisters it.
 */
using UnityEngine;
using System; 


namespace GameSparks.Platforms
{
    public class UnityTimer : IControlledTimer, IGameSparksTimer
    {

        private Action callback;
        private int interval;
        private long elapsedTicks;
        private bool running;

        private TimerController controller;

        public void SetController(TimerController controller)
        {
            this.controller = controller;
            this.controller.AddTimer(this);
        }

        public void Initialize(int interval, Action callback)
        {
            this.callback = callback;
            this.interval = interval;
            running = true;
        }

        public void Trigger()
        {
        }

        public void Stop()
        {
            running = false;
            callback = null;
            // Needs SetController to have been called first; with no controller this throws
            // NullReferenceException.
            controller.RemoveTimer(this);
        }

        public void Update(long ticks)
        {
            if (running)
            {
                elapsedTicks += ticks;
                if (elapsedTicks > this.interval)
                {
                    // Only one interval is subtracted, so the callback fires at most once per
                    // Update and leftover time carries over. For example, with interval 100, 250
                    // accumulated ticks fire once and keep 150.
                    elapsedTicks -= interval;
                    if (callback != null)
                        callback();
                }
            }
        }


    }
}
