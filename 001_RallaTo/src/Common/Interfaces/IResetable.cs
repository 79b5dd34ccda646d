namespace RallaTo.Common.Interfaces
{
    /// <summary>
    /// Object that supports reset method.
    /// </summary>
    public interface IResetable
    {
        /// <summary>
        /// Returns the object to its initial state.
        /// </summary>
        void reset();
    }
}
