/*
 * A muteable object with a settable muted flag and an event that passes itself.
 */
using System;

namespace RallaTo.Engine.Media
{
    public interface IMuteable
    {
        event Action<IMuteable> muteChangeEvent;

        bool muted { get; set; }
    }
}
