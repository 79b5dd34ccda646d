using RallaTo.Common.Utils;

namespace RallaTo.Motion
{
    /// <remarks>
	///  <para> A helper class for Tweens containing two arrays of floats with 4 values each, used internally by a
	///  generic tween to store one property</para>
	///
	///  <para> The arrays hold the start and the target value of any property. The use of an own helper class
	///  for the data of a property provides the possibility to always use two arrays for each property, regardless
	///  of the number of values of each property (and the data format used in each of the tweened objects).</para>
	///
	///  <para> By using four different values an own tweenable property can have up to 4 components for each value.
	///  Color has four values for RGBA, and Vector2 has only x and y.</para>
	///
	///  <para> For further information on generic tweening see TweenManager, Tween and TweenProperties..</para>
    /// </remarks>
	public class TweenDataHolder
	{
        /// <summary>
		/// The maximum number of components a tween value may have. This value must not be changed..
        /// </summary>
		public const int MAX_VALUES = 4;

		/// <summary>
        /// A data container for the start values, to be filled using <see cref="ITweenProperty.getValue"/>
        /// </summary>
        public float[] startValue = new float[MAX_VALUES];

        /// <summary>
        /// A data container for the end values, to be filled using <see cref="ITweenProperty.getValue"/>
        /// </summary>
		public float[] endValue = new float[MAX_VALUES];

        /// <summary>
        /// Private so that instances come only from pool. Holders are reused, and a property
        /// overwrites only the slots it writes, so stale values remain in the unused slots.
        /// </summary>
        private TweenDataHolder()
        {
        }
        
        /// <summary>
        /// The factory delegate is called when the pool has no free holder to hand out.
        /// </summary>
        public static readonly ObjectPool<TweenDataHolder> pool = new ObjectPool<TweenDataHolder>(createHolder);
        
        private static TweenDataHolder createHolder()
        {
            return new TweenDataHolder();
        }
	}
}
