/*
 * A platform that crumbles once something touches it. onCollision sets _isCollision on the first
 * non-sensor contact that comes after the initial delay. From then on, onUpdate shakes the stacked
 * renderers and, every TIME_TO_DESTROY updates, plays out the first remaining renderer and
 * destroys the body's last fixture. When the count reaches the total for all segments, the last
 * contacting body is woken and the physics body is removed. Dispose stops the shake sound and
 * unhooks the collision handler.
 */
using System.Collections.Generic;
using Lightomania.Location.Abstracts;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Core;
using RallaTo.Engine.Renderers;
using Lightomania.Bundles;
using Lightomania.Location.Data;
using Lightomania.Physics;
using Lightomania.Physics.Collision;
using Lightomania.Utils;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.DestroyablePlatform
{
    class DestroyablePlatformController : LocController
    {
        /// <summary>
        /// Updates per segment, so the total is 120 × the segment count: 3 segments give 360.
        /// </summary>
        private const int TIME_TO_DESTROY = 120;

        private readonly List<MovieClipRenderer> _renderers;
        private int _totalTimeToDestroy;
        private int _counter;

        private bool _isDestroyed;
        private bool _isCollision;

        /// <summary>
        /// Contacts are ignored until this delay completes.
        /// </summary>
        private DelayActivity _delay = new DelayActivity(100);
        private TimerActivity _shakeTimer = new TimerActivity(25, 10000000);

        private PhysicsBody _contactBody;
        private PhysicsEntity entity { get { return (PhysicsEntity)parent; } }

        public DestroyablePlatformController(List<MovieClipRenderer> renderers)
        {
            _renderers = renderers;
        }

        protected override void onInitialize()
        {
            _totalTimeToDestroy = TIME_TO_DESTROY * _renderers.Count;
            isUpdatable = true;

            entity.body.collideDetection = true;
            entity.body.onCollision += onCollision;
        }

        protected override void onDispose()
        {
            SoundHelper.fadeOutAndStop(SoundRes.platform_shakes);
            entity.body.onCollision -= onCollision;
        }

        protected override void onUpdate()
        {
            var d = _delay.complete;
            // Only contact is checked here, so shaking continues after destruction for whatever
            // renderers remain.
            if (_shakeTimer.tick && _isCollision)
            {
                updateRendererShake();
            }

            if(_isDestroyed || !_isCollision)
            {
                return;
            }

            _counter++;

            // Example: at 120 the first segment goes, and at 240 the second.
            if (_counter%TIME_TO_DESTROY == 0)
            {
                destroyRenderer();
            }

            // With 3 segments, 360 is also a multiple of 120, so the last segment is destroyed in
            // the same update, just before the body is removed.
            if (_counter == _totalTimeToDestroy && !_isDestroyed)
            {
                _isDestroyed = true;
                destroyMySelf();
            }
        }

        private void updateRendererShake()
        {
            var dist = 2;
            var shake = new Vector2(RandomUtil.randomInt(-dist, dist), RandomUtil.randomInt(-dist, dist));

            for (int i = 0; i < _renderers.Count; i++)
            {
                // Offsets come from the current count, so positions stay fixed after a removal.
                // With 3 segments, indices 0, 1 and 2 sit at 120, 60 and 0; after index 0 is
                // removed, the other two are still at 60 and 0.
                var step = 60*(_renderers.Count - i - 1);
                var renderer = _renderers[i];

                renderer.position = entity.position.vector + new Vector2(0.0f, step) + shake;

            }
        }

        private void destroyRenderer()
        {
            if(_renderers.Count == 0)
            {
                return;
            }
            // After removal the renderer is no longer shaken or repositioned here.
            AnimationUtil.playToEnd(_renderers[0]);
            _renderers.RemoveAt(0);

            SoundHelper.fadeOutAndStop(SoundRes.platform_shakes);
			SoundHelper.playShort(SoundRes.platform_falls);

            // One fixture is destroyed per segment, always the last one in the body's list.
            entity.body.boxBody.DestroyFixture(entity.body.boxBody.FixtureList[entity.body.boxBody.FixtureList.Count - 1]);
        }

        private void destroyMySelf()
        {
            // _contactBody is the most recent body2 recorded by onCollision; it is woken before
            // the platform's body is removed.
            _contactBody.awake = true;
            entity.removeComponent(entity.body);
        }

        private void onCollision(PhysicsContact obj)
        {
			var fixture = ContactUtil.findContactFixture(entity, obj);
			// This parses as (fixture != null && fixture.IsSensor) || !_delay.complete. Sensor
			// contacts are skipped, contacts before the delay completes are skipped, and a null
			// fixture passes through.
			if (fixture != null && fixture.IsSensor || !_delay.complete)
			{
				return;
			}
		
            // The shake sound starts only on the first accepted contact; later contacts just
            // replace _contactBody.
            if(_isCollision == false)
            {
                SoundHelper.playShort(SoundRes.platform_shakes, true);
            }
            _isCollision = true;
            _contactBody = obj.body2;
        }

    }
}
