using System;

namespace RallaTo.Motion.Properties
{
    /// <summary>
    ///   <para>Abstract base class for tweenable properties. Each property that needs to be tweened nedds
    ///   such a property class that provides the necessary methods to store the property value and to interpolate
    ///   data.
    ///   </para>
    /// </summary>
	public abstract class AbstractTweenProperty<TTarget, TValue>: ITweenProperty<TValue> where TTarget: class
	{
		/// <summary>
		/// The getter reads the live value from the target and the setter writes it back. Both are
		/// stored once and used for every tween of this property.
		/// </summary>
		protected readonly Func<TTarget, TValue> getter;
		protected readonly Action<TTarget, TValue> setter;
		
		/// <summary>
		/// Must fill only indices 0 to TweenDataHolder.MAX_VALUES - 1. readValue and interpolate
		/// have to decode exactly the layout written here.
		/// </summary>
		public abstract void writeValue(float[] array, TValue value);
        public abstract TValue readValue(float[] array);
        public abstract TValue interpolate(float[] start, float[] end, float t);
		
		protected AbstractTweenProperty(Func<TTarget, TValue> getter, Action<TTarget, TValue> setter)
		{
		    this.getter = getter;
		    this.setter = setter;
		}

		/// <summary>
		/// Throws InvalidCastException if target is not a TTarget. Note that the array comes first
		/// here but second in setValue.
		/// </summary>
		public virtual void getValue(float[] array, object target)
		{
			writeValue(array, getter((TTarget) target));
        }

		public virtual void setValue(object target, float[] array)
		{
			setter((TTarget) target, readValue(array));
        }


		/// <summary>
		/// t is passed straight through, so an easing result outside 0..1 reaches the subclass
		/// unchanged.
		/// </summary>
		public virtual void interpolate(object target, float[] startValue, float[] endValue, float position)
		{
			setter((TTarget) target, interpolate(startValue, endValue, position));
        }
    }
}
