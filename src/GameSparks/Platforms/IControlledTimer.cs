/*
 * Extends IGameSparksTimer with an Update method that takes a tick count as a long.
 */
using GameSparks.Core;

namespace GameSparks.Platforms
{
    public interface IControlledTimer : IGameSparksTimer
    {
        void Update(long ticks);
    }
}
