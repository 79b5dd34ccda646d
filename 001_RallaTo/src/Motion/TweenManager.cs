/*
 * Steps pooled Tweener objects and hands each finished tween over to the one chained after it. The
 * static _busy list holds every manager that has tween slots. The first tween on a stage-driven
 * manager hooks Stage.enterFrameEvent once, and updateStageManagers then steps each busy
 * stage-driven manager by one frame's time. Removal sets list slots to null instead of shrinking
 * the list. compact drops those nulls only when no update is running, and takes the manager out of
 * _busy once its list is empty.
 */
using System;
using System.Collections.Generic;
using RallaTo.Common.Utils;
using RallaTo.Display;

namespace RallaTo.Motion
{
    /// <summary>
    /// Runs tweens, one step per frame. The shared instance and every manager made with new are
    /// stepped by the stage; an engine's manager is stepped by its engine, so it stops while the
    /// engine is paused. The static queries look at every manager that holds tweens.
    /// </summary>
    public class TweenManager
    {
        /// <summary>
        /// Created on first access with the public constructor, so it is stage-driven.
        /// </summary>
        private static TweenManager _instance;
        /// <summary>
        /// A manager joins in tween and leaves in compact when its list becomes empty.
        /// </summary>
        private static readonly List<TweenManager> _busy = new List<TweenManager>();
        /// <summary>
        /// A reused buffer for the snapshot in updateStageManagers, so that a frame does not
        /// allocate a new list.
        /// </summary>
        private static readonly List<TweenManager> _stepping = new List<TweenManager>();
        /// <summary>
        /// Set once. The handler stays attached for later frames even when no manager is busy.
        /// </summary>
        private static bool _stageHooked;
        /// <summary>
        /// Passed to each Tweener that the pool creates. Tweeners that are already pooled keep the
        /// capacity they were made with.
        /// </summary>
        private static int _mapCapacity = 4;
        private static readonly ObjectPool<Tweener> _pool = new ObjectPool<Tweener>(createTweener);

        private readonly List<Tweener> _tweens = new List<Tweener>();
        private readonly bool _stageDriven;
        /// <summary>
        /// Counts running update calls. While it is above zero, compact is skipped, so the slot
        /// indices used by the loop stay valid.
        /// </summary>
        private int _updating;
        /// <summary>
        /// While set, update returns at once. New tweens can still be added and wait.
        /// </summary>
        private bool _paused;

        public TweenManager() : this(true)
        {
        }

        internal TweenManager(bool stageDriven)
        {
            _stageDriven = stageDriven;
        }

        public static TweenManager instance
        {
            get { return _instance ?? (_instance = new TweenManager()); }
        }

        /// <summary>
        /// Fills the pools: tweeners, the properties each holds, and data holders per tweener.
        /// </summary>
        public static void initPool(int tweeners, int properties, int holdersPerTweener)
        {
            // Set before precaching so the precached tweeners get it. For example, initPool(20, 6,
            // 3) makes 20 tweeners with capacity 6 and 60 data holders.
            _mapCapacity = properties;
            _pool.precacheObjects(tweeners);
            TweenDataHolder.pool.precacheObjects(tweeners * holdersPerTweener);
        }

        private static Tweener createTweener()
        {
            return new Tweener(_mapCapacity);
        }

        public Tweener tween(object target)
        {
            var tweener = newTweener(target);
            _tweens.Add(tweener);
            if (!_busy.Contains(this))
            {
                _busy.Add(this);
            }
            // Engine managers, made with stageDriven false, never hook the stage.
            if (_stageDriven && !_stageHooked)
            {
                _stageHooked = true;
                Stage.enterFrameEvent += updateStageManagers;
            }
            return tweener;
        }

        public Tweener tween<TValue>(object target, int duration, ITweenProperty<TValue> property, TValue to, EasyFunction easing)
        {
            return tween(target).duration(duration).add(property, to).easing(easing);
        }

        internal Tweener newTweener(object target)
        {
            var tweener = _pool.getObject();
            // A pooled tweener is rebound to this manager and the new target before use.
            tweener.reset(this, target);
            return tweener;
        }

        internal void release(Tweener tweener)
        {
            // Walks the next chain, so releasing a tween also returns every tween chained after it
            // to the pool.
            while (tweener != null)
            {
                // next is read before clear, so the walk goes on whatever clear does to the
                // tweener.
                var next = tweener.next;
                tweener.clear();
                _pool.putObject(tweener);
                tweener = next;
            }
        }

        public void removeTweensOf(object target)
        {
            for (int i = 0; i < _tweens.Count; i++)
            {
                var tweener = _tweens[i];
                if (tweener != null && tweener.target == target)
                {
                    // The slot becomes null rather than being removed, so i still points at the
                    // following entries.
                    removeAt(i);
                }
            }
            // Does nothing if called while update runs; the nulls are then removed at the end of
            // that update.
            compact();
        }

        public void removeAllTweens()
        {
            for (int i = 0; i < _tweens.Count; i++)
            {
                if (_tweens[i] != null)
                {
                    removeAt(i);
                }
            }
            compact();
        }

        public void pauseAllTweens()
        {
            _paused = true;
        }

        public void resumeAllTweens()
        {
            _paused = false;
        }

        public bool hasTweensOf(object target)
        {
            foreach (var tweener in _tweens)
            {
                if (tweener != null && tweener.target == target)
                {
                    return true;
                }
            }
            return false;
        }

        private bool hasTweenProperty(object target, ITweenProperty property)
        {
            foreach (var tweener in _tweens)
            {
                if (tweener != null && tweener.target == target && tweener.hasProperty(property))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool hasAnyTweensOf(object target)
        {
            foreach (var manager in _busy)
            {
                if (manager.hasTweensOf(target))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool targetHasTweenProperty(object target, ITweenProperty property)
        {
            foreach (var manager in _busy)
            {
                if (manager.hasTweenProperty(target, property))
                {
                    return true;
                }
            }
            return false;
        }

        public static void removeAllTweensOf(object target)
        {
            // A copy, because removeTweensOf can compact a manager and take it out of _busy during
            // the loop.
            foreach (var manager in _busy.ToArray())
            {
                manager.removeTweensOf(target);
            }
        }

        private static void updateStageManagers()
        {
            float frameTime = (float)Stage.framesToTime(1);
            // A copy: a manager leaves the busy list when its last tween ends.
            _stepping.Clear();
            _stepping.AddRange(_busy);
            foreach (var manager in _stepping)
            {
                // Busy engine managers are skipped here; their engine calls update instead.
                if (manager._stageDriven)
                {
                    manager.update(frameTime);
                }
            }
        }

        /// <summary>
        /// Advances every tween by the given milliseconds. A finished tween hands over to the one
        /// chained after it; that one, like any tween added during the pass, starts next pass.
        /// </summary>
        internal void update(float time)
        {
            if (_paused)
            {
                return;
            }
            _updating++;
            // The count is taken up front. Tweens appended during the pass, whether chained or
            // newly added, sit past count and first run on the next pass.
            int count = _tweens.Count;
            for (int i = 0; i < count; i++)
            {
                var tweener = _tweens[i];
                if (tweener == null)
                {
                    continue;
                }
                // A tween starts on its first update, not when it is created.
                if (!tweener.started)
                {
                    start(tweener);
                }
                // A changed version or a replaced slot means the tweener was removed or reused
                // during its own advance. It is then neither released again nor chained.
                int version = tweener.version;
                if (!tweener.advance(time) || tweener.version != version || _tweens[i] != tweener)
                {
                    continue;
                }
                var next = tweener.next;
                // Detached so that release frees only the finished tween and not its follow-up.
                tweener.next = null;
                _tweens[i] = null;
                release(tweener);
                if (next != null)
                {
                    _tweens.Add(next);
                }
            }
            _updating--;
            // Runs once _updating has dropped back to zero, so a nested update compacts only at
            // the outermost level.
            compact();
        }

        private void start(Tweener tweener)
        {
            // A new tween takes its properties over from older tweens of the same target.
            foreach (var other in _tweens)
            {
                // Only older tweens that have already started are considered. A tween that has not
                // started yet gives nothing up until it starts itself.
                if (other != null && other != tweener && other.started && other.target == tweener.target)
                {
                    other.dropProperties(tweener);
                }
            }
            tweener.start();
        }

        private void removeAt(int i)
        {
            var tweener = _tweens[i];
            // Nulling keeps positions stable for callers that are looping over _tweens.
            _tweens[i] = null;
            release(tweener);
        }

        private void compact()
        {
            if (_updating > 0)
            {
                return;
            }
            // RemoveAll keeps the order of the remaining tweens.
            _tweens.RemoveAll(t => t == null);
            if (_tweens.Count == 0)
            {
                _busy.Remove(this);
            }
        }
    }
}
