namespace RallaTo.Common.Interfaces
{
    /// <summary>
    /// Object that could be reused for some specific goals.
    /// </summary>
    public interface IReusable
    {
        /// <summary>
        /// Current version of object.
        /// </summary>
        uint version { get; }
        /// <summary>
        /// Provides object reuse.
        /// </summary>
        void reuse();
    }
}
