/*
 * Exception for an object used after disposal, with a default message.
 */
using System;

namespace RallaTo.Common.Errors
{
    public class AlreadyDisposedError : Exception
    {
        public AlreadyDisposedError(string message = "Object is already disposed") : base(message)
        {
        }
    }
}
