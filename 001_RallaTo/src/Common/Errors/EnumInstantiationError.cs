/*
 * Exception LogLevel's constructor throws after its static setup; carries a default message.
 */
using System;

namespace RallaTo.Common.Errors
{
    public class EnumInstantiationError : Exception
    {
        public EnumInstantiationError(string message = "It is not allowed to instantiate enum elements") : base(message)
        {
        }
    }
}
