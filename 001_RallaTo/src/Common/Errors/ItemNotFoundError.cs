/*
 * Exception for an item that was not found, with a default message.
 */
using System;

namespace RallaTo.Common.Errors
{
    public class ItemNotFoundError : Exception
    {
        public ItemNotFoundError(string message = "Item not fount") : base(message)
        {
        }
    }
}
