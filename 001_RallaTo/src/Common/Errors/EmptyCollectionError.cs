/*
 * Exception for an empty collection where items are needed, with a default message.
 */
using System;

namespace RallaTo.Common.Errors
{
    public class EmptyCollectionError : Exception
    {
        public EmptyCollectionError(string message = "Collection is empty") : base(message)
        {
        }
    }
}
