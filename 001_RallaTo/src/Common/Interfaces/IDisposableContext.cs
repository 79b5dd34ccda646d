/*
 * A contract for an object that raises an event carrying itself as the argument.
 */
using System;

namespace RallaTo.Common.Interfaces
{
    public interface IDisposableContext
    {
        event Action<IDisposableContext> disposeEvent;
    }
}
