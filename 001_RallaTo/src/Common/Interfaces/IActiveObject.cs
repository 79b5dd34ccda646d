using System;

namespace RallaTo.Common.Interfaces
{
    /// <summary>
    /// Interface represents an Active Object which can activate or deactivate
    /// itself depending of it state. 
    /// </summary>
    public interface IActiveObject
    {
        /// <summary>
        /// Represents an readonly property that allows to know curent
        /// state of the object.
        /// </summary>
        bool isActivityEnabled { get; }
    }
}
