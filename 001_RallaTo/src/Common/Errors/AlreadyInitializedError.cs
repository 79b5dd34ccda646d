/*
 * Exception for initializing an object a second time, with a default message.
 */
using System;

namespace RallaTo.Common.Errors
{
    public class AlreadyInitializedError : Exception
    {
        public AlreadyInitializedError(string message = "Object is already initialized") : base(message)
        {
        }
    }
}
