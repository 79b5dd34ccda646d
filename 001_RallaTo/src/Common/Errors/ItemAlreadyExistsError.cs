/*
 * Exception for adding an object that already exists, with a default message.
 */
using System;

namespace RallaTo.Common.Errors
{
    public class ItemAlreadyExistsError : Exception
    {
        public ItemAlreadyExistsError(string message = "Object already exists") : base(message)
        {
        }
    }
}
