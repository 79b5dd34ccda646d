using System;
using RallaTo.Motion.Properties;

namespace RallaTo.Motion
{
    /// <summary>
    /// Extension shortcuts. The object overloads use the shared TweenManager.instance or its static
    /// helpers. The IHasTweenManager overloads use that holder's own manager instead, so tweens
    /// started through one are not reached through the other.
    /// </summary>
    public static class TweenUtil
    {
        /// <summary>
        /// Tweens the object a self
        /// </summary>
        /// <returns>The self.</returns>
        /// <param name="target">Target.</param>
        public static Tweener tweenSelf(this object target)
        {
            // Starts a chain on the shared manager. Duration, properties and easing are set on the
            // returned Tweener.
            return TweenManager.instance.tween(target);
        }
       
        /// <summary>
        /// Tweens the object self using duration in milliseconds
        /// </summary>
        /// <returns>The self.</returns>
        /// <param name="target">Target.</param>
        /// <param name="duration">Duration in milliseconds</param>
        public static Tweener tweenSelf(this object target, int duration)
        {
            // Duration is in milliseconds and is applied before any further chained settings.
            return TweenManager.instance.tween(target).duration(duration);
        }

        /// <summary>
        /// Tweens the self.
        /// </summary>
        /// <returns>The self.</returns>
        /// <param name="target">Target.</param>
        /// <param name="duration">time  in milliseconds</param>
        /// <param name="property">Property to be tweened.</param>
        /// <param name="to">Target value.</param>
        /// <param name="easing">The easing function, to manipulate the speed behaviour.</param>
        /// <typeparam name="TTarget">Type of the tween target TTarget.</typeparam>
        /// <typeparam name="TValue">Type of the tween property TValue.</typeparam>
        public static Tweener tweenSelf<TTarget, TValue>(this TTarget target, int duration,
            AbstractTweenProperty<TTarget, TValue> property, TValue to, EasyFunction easing = null) where TTarget: class
        {
            // The property must be typed for TTarget, so the compiler ties the target value type
            // to the property. A null easing is passed on unchanged.
            return TweenManager.instance.tween(target, duration, property, to, easing);
        }

        /// <summary>
        /// Determines whether the specified object has any active tween.
        /// </summary>
        /// <returns><c>true</c> if the specified target has any tween; otherwise, <c>false</c>.</returns>
        /// <param name="target">Target.</param>
        public static bool hasAnyTweens(this object target)
        {
            // Uses the static check rather than the instance, unlike removeSelfTweens.
            return TweenManager.hasAnyTweensOf(target);
        }

        /// <summary>
        /// Determines whether the specified object has any tween affecting the designed property.
        /// </summary>
        /// <returns><c>true</c>, if has tween property was targetHased, <c>false</c> otherwise.</returns>
        /// <param name="target">Target.</param>
        /// <param name="property">Property.</param>
        public static bool hasTweenProperty(this object target, ITweenProperty property)
        {
            return TweenManager.targetHasTweenProperty(target, property);
        }

        /// <summary>
        /// Removes all tweens affecting this object.
        /// </summary>
        /// <returns>Target.</returns>
        /// <param name="target">Target.</param>
        public static object removeAllTweens(this object target)
        {
            // Goes through the static removeAllTweensOf, whereas removeSelfTweens only asks the
            // shared instance. The target is returned for chaining.
            TweenManager.removeAllTweensOf(target);
            return target;
        }

        /// <summary>
        /// Removes all self tweens.
        /// </summary>
        /// <returns>Target.</returns>
        /// <param name="target">Target.</param>
        public static object removeSelfTweens(this object target)
        {
            // Affects only tweens registered with TweenManager.instance.
            TweenManager.instance.removeTweensOf(target);
            return target;
        }


        /// <summary>
        /// Tweens the self with the given <see cref="managerHolder"/>
        /// </summary>
        /// <returns>The self.</returns>
        /// <param name="managerHolder">Manager holder.</param>
        /// <param name="target">Target.</param>
        public static Tweener tween(this IHasTweenManager managerHolder, object target)
        {
            // A managerHolder that is itself an object also matches the object overloads. Here the
            // target is separate from the holder.
            return managerHolder.tweenManager.tween(target);
        }
  
        /// <summary>
        /// Tweens the self with the given <see cref="managerHolder"/>, using duration in milliseconds
        /// </summary>
        /// <returns>The self.</returns>
        /// <param name="managerHolder">Manager holder.</param>
        /// <param name="target">Target.</param>
        /// <param name="duration">Duration in milliseconds</param>
        public static Tweener tween(this IHasTweenManager managerHolder,object target, int duration)
        {
            // Same as the overload above, with the duration in milliseconds applied to the new
            // chain.
            return managerHolder.tweenManager.tween(target).duration(duration);
        }

        /// <summary>
        /// Tweens the self with the given <see cref="managerHolder"/>
        /// </summary>
        /// <returns>The self.</returns>
        /// <param name="managerHolder">A Tween holder</param>
        /// <param name="target">Target.</param>
        /// <param name="duration">time  in milliseconds</param>
        /// <param name="property">Property to be tweened.</param>
        /// <param name="to">Target value.</param>
        /// <param name="easing">The easing function, to manipulate the speed behaviour.</param>
        /// <typeparam name="TTarget">Type of the tween target TTarget.</typeparam>
        /// <typeparam name="TValue">Type of the tween property TValue.</typeparam>
        public static Tweener tween<TTarget, TValue>(this IHasTweenManager managerHolder, TTarget target, int duration,
            AbstractTweenProperty<TTarget, TValue> property, TValue to, EasyFunction easing = null) where TTarget:class
        {
            // Same argument rules as the generic tweenSelf, but the tween is registered with
            // managerHolder's manager.
            return managerHolder.tweenManager.tween(target, duration, property, to, easing);
        }

        /// <summary>
        /// Removes the all tweens of the given object using tween manager.
        /// </summary>
        /// <param name="managerHolder">Manager holder.</param>
        /// <param name="target">The target being tweened.</param>
        public static void removeTweensOf(this IHasTweenManager managerHolder, object target)
        {
            managerHolder.tweenManager.removeTweensOf(target);
        }

        /// <summary>
        /// Removes all tweens.
        /// </summary>
        
        /// <param name="managerHolder">Manager holder.</param>
        public static void removeAllTweens(this IHasTweenManager managerHolder)
        {
            // Called on an IHasTweenManager, this overload is chosen over removeAllTweens(object)
            // because it is more specific. It clears the holder's whole manager, not just tweens
            // targeting the holder.
            managerHolder.tweenManager.removeAllTweens();
        }

        /// <summary>
        /// Pauses all tweens.
        /// </summary>
        
        /// <param name="managerHolder">Manager holder.</param>
        public static void pauseAllTweens(this IHasTweenManager managerHolder)
        {
            // Pauses every tween in the holder's manager, whatever its target. Tweens on the
            // shared instance are not affected.
            managerHolder.tweenManager.pauseAllTweens();
        }

        /// <summary>
        /// Resumes all paused tweens.
        /// </summary>
        
        /// <param name="managerHolder">Manager holder.</param>
        public static void resumeAllTweens(this IHasTweenManager managerHolder)
        {
            managerHolder.tweenManager.resumeAllTweens();
        }
    }
}
