namespace RallaTo.Motion
{
    /// <summary>
    /// Represents a property that can be controlled by tweens.
    /// Implementing this interface is optional.
    /// </summary>
    public interface ITweenProperty
    {
        /// <summary>
        /// Gets the current value of the property, packing
        /// it in the specified array, in order to prevent temporary
        /// objects (structs would still require boxing).
        /// </summary>
        /// <param name="array">Array on which write the current value.</param>
        /// <param name="target">Target object that contains the property.</param>
        void getValue(float[] array, object target);

        /// <summary>
        /// Sets the current value of the property, from
        /// the specified array. The array may contain meaningless
        /// entries in it, that will be simply ignored.
        /// </summary>
        /// <param name="target">Target object that contains the property.</param>
        /// <param name="array">Array of value.</param>
        void setValue(object target, float[] array);

        /// <summary>
        /// Computes the interpolated value of the property in the specified
        /// array. Both <c>startValue</c> and <c>endValue</c> arrays are
        /// guaranteed to be non-<c>null</c> and to have the same size.
        /// </summary>
        /// <param name="target">Target object that contains the property.</param>
        /// <param name="startValue">Value at position 0.</param>
        /// <param name="endValue">Value at position 1.</param>
        /// <param name="position">Position.</param>
        void interpolate(object target, float[] startValue, float[] endValue, float position);
    }

    /// <summary>
    /// Exposes methods allowing tween manager to write the current
    /// value of the property.
    /// </summary>
    /// <typeparam name="TValue">Value type.</typeparam>
    public interface ITweenProperty<in TValue> : ITweenProperty
    {
        /// <summary>
        /// Writes the specified value in the specified array.
        /// </summary>
        /// <param name="array">Array on which to write value.</param>
        /// <param name="value">Value to write.</param>
        void writeValue(float[] array, TValue value);
    }
}
