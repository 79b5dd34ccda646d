/*
 * Exception for an object that does not exist, with a default message.
 */
using System;

namespace RallaTo.Common.Errors
{
    public class ItemDoesNotExistError : Exception
    {
        public ItemDoesNotExistError(string message = "Object does not exist") : base(message)
        {
        }
    }
}
