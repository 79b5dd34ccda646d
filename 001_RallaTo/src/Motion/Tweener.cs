using System;
using System.Collections.Generic;
using RallaTo.Motion.Easing;

namespace RallaTo.Motion
{
    /// <summary>
    /// One tween of one target: its properties run from the values they have when the tween
    /// starts to the values given to add, over the duration in milliseconds. tween() chains the
    /// next tween of the same target, which starts when this one ends. Without properties a
    /// tween is just a delay. Tweeners are pooled: do not keep one after it has finished.
    /// </summary>
    public class Tweener
    {
        private readonly TweenPropertyMap _properties;
        private readonly List<ITweenProperty> _dropped = new List<ITweenProperty>();
        private TweenManager _manager;
        private float _duration;
        private float _elapsed;
        private EasyFunction _easing;
        private Action _complete;
        private Action<object> _completeWithTarget;
        private Action<object> _update;

        internal object target;
        internal Tweener next;
        internal bool started;
        internal int version;

        internal Tweener(int capacity)
        {
            _properties = new TweenPropertyMap(capacity);
        }

        internal void reset(TweenManager manager, object target)
        {
            _manager = manager;
            this.target = target;
        }

        internal void clear()
        {
            foreach (var holder in _properties.Values)
            {
                TweenDataHolder.pool.putObject(holder);
            }
            _properties.Clear();
            _manager = null;
            target = null;
            next = null;
            started = false;
            _duration = 0;
            _elapsed = 0;
            _easing = null;
            _complete = null;
            _completeWithTarget = null;
            _update = null;
            version++;
        }

        public Tweener add<TValue>(ITweenProperty<TValue> property, TValue value)
        {
            TweenDataHolder holder;
            if (!_properties.TryGetValue(property, out holder))
            {
                holder = TweenDataHolder.pool.getObject();
                _properties[property] = holder;
            }
            property.writeValue(holder.endValue, value);
            return this;
        }

        public Tweener duration(int duration)
        {
            _duration = duration;
            return this;
        }

        public Tweener easing(EasyFunction easing)
        {
            _easing = easing;
            return this;
        }

        public Tweener onComplete(Action action)
        {
            _complete += action;
            return this;
        }

        /// <summary>
        /// The action gets the tween's target.
        /// </summary>
        public Tweener onComplete<T>(Action<T> action)
        {
            _completeWithTarget += it => action((T)it);
            return this;
        }

        public Tweener onUpdate(Action action)
        {
            _update += it => action();
            return this;
        }

        public Tweener onUpdate(Action<object> action)
        {
            _update += action;
            return this;
        }

        /// <summary>
        /// Chains a tween of the same target that starts when this one ends.
        /// </summary>
        public Tweener tween(int duration)
        {
            next = _manager.newTweener(target).duration(duration);
            return next;
        }

        public Tweener tween<TValue>(int duration, ITweenProperty<TValue> property, TValue to, EasyFunction easing = null)
        {
            return tween(duration).add(property, to).easing(easing);
        }

        internal bool hasProperty(ITweenProperty property)
        {
            return _properties.ContainsKey(property);
        }

        internal void start()
        {
            started = true;
            foreach (var pair in _properties)
            {
                pair.Key.getValue(pair.Value.startValue, target);
            }
        }

        internal void dropProperties(Tweener newer)
        {
            foreach (var property in _properties.Keys)
            {
                if (newer.hasProperty(property))
                {
                    _dropped.Add(property);
                }
            }
            foreach (var property in _dropped)
            {
                TweenDataHolder.pool.putObject(_properties[property]);
                _properties.Remove(property);
            }
            _dropped.Clear();
        }

        /// <summary>
        /// Moves the tween on and applies the eased values; true once it has ended and its
        /// complete actions have run.
        /// </summary>
        internal bool advance(float time)
        {
            _elapsed += time;
            // The tolerance keeps a whole number of frames from falling short by rounding.
            float position = _elapsed + 0.01f >= _duration ? 1f : _elapsed / _duration;
            float eased = position >= 1f ? 1f : (float)(_easing ?? Linear.easeNone)(position);
            foreach (var pair in _properties)
            {
                pair.Key.interpolate(target, pair.Value.startValue, pair.Value.endValue, eased);
            }
            int current = version;
            if (_update != null)
            {
                _update(target);
                if (version != current)
                {
                    return false;
                }
            }
            if (position < 1f)
            {
                return false;
            }
            if (_complete != null)
            {
                _complete();
            }
            if (version == current && _completeWithTarget != null)
            {
                _completeWithTarget(target);
            }
            return version == current;
        }
    }
}
