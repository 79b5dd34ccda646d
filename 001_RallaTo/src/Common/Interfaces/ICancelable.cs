using System;

namespace RallaTo.Common.Interfaces
{
    /// <summary>
    /// Object that supports cancel method.
    /// </summary>
    public interface ICancelable
    {
        /// <summary>
        /// Cancel current async operation.
        /// </summary>
        void cancel();
    }
}
