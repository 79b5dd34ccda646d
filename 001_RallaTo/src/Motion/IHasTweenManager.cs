namespace RallaTo.Motion
{
    /// <summary>
    /// Exposes an <c>TweenManager</c>, used to create tweens
    /// on the target object.
    /// </summary>
    public interface IHasTweenManager
    {
        /// <summary>
        /// Gets the <c>TweenManager</c>.
        /// </summary>
        TweenManager tweenManager { get; }
    }
}
