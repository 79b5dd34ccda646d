/*
 * Exception for using an object before initialization, with a default message.
 */
using System;

namespace RallaTo.Common.Errors
{
    public class NotInitializedError : Exception
    {
        public NotInitializedError(string message = "Object is not initialized") : base(message)
        {
        }
    }
}
