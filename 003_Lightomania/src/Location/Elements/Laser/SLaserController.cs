/*
 * Traces straight laser beams from each registered emitter entity through the physics world,
 * turning at router entities and stopping at sensors, characters or other bodies, and draws every
 * traced segment with pooled renderers. One instance per engine is created on demand by
 * getLocInstance, and other code fills its public lasers, sensors and routers lists. On the first
 * update it traces once and plays a staggered grow-in animation, after which a tween switches it
 * to ACTIVE. From then on every update re-traces from scratch, updates the sprites and checks for
 * failure and for the goal. Sensors and routers missed by a trace are switched off, any unreached
 * sensor fails the level, and characters caught by a beam on enough consecutive frames get a
 * detection event.
 */
using System;
using System.Collections.Generic;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;
using Lightomania.Location.Elements.Effects;
using Lightomania.Physics;
using Microsoft.Xna.Framework;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Core;
using RallaTo.Engine.Geom;
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;
using RallaTo.Motion;
using RallaTo.Motion.Properties;
using Lightomania.Location.Actions;

namespace Lightomania.Location.Elements.Laser
{
	public class SLaserController : LocController
	{
		protected static GameLocation loc
		{
			get { return GameLocation.instance; }
		}

		/// <summary>
		/// Segments are shared by all lasers in one trace, because _segmentCount is only reset once
		/// per trace, so 16 is the combined limit over every beam, not a per-laser limit.
		/// </summary>
		private const int MAX_SEGMENTS = 16;
		/// <summary>
		/// Only this many reached sensors get a centre clip; further reached sensors are still
		/// traced and turned on but not marked.
		/// </summary>
		private const int MAX_SENSORS = 2;
		/// <summary>
		/// Traced through processLasers: on the first frame with a character hit the count is 0,
		/// and it rises by one on each following hit frame, so the event first fires on the fifth
		/// consecutive hit frame, when the count is 4.
		/// </summary>
		private const int FRAMES_TO_DETECT_CHAR = 3;
		/// <summary>
		/// The location's diagonal, so a ray cast from any point inside it reaches past the far
		/// edge; for example, a 300 by 400 area gives 500.
		/// </summary>
		private static readonly double MAX_SEGMENT_LENGTH = Math.Sqrt(LOC_WIDTH * LOC_WIDTH + LOC_HEIGHT * LOC_HEIGHT);
		
		/// <summary>
		/// Kept as a field so each ray cast reuses one delegate instead of converting the method
		/// group again.
		/// </summary>
		private readonly RayCastDelegate _raycastDelegate;

		private int _segmentCount;
		/// <summary>
		/// These four fields are written by rayCastDelegate during a cast and read right after it,
		/// describing the nearest blocking fixture that cast found.
		/// </summary>
		private bool _raycastResult;
		private Vector2 _raycastPoint;
		private String _raycastTag;
		private PhysicsEntity _raycastEntity;
		/// <summary>
		/// The router whose arrows are shown; set and cleared only by handleRouterPress.
		/// </summary>
		private LaserRouterController _activeRouter;
		/// <summary>
		/// Counts frames in a row in which a character was in a beam; characters are only reported
		/// once this exceeds FRAMES_TO_DETECT_CHAR.
		/// </summary>
		private int _charsDetectedFrames;

		private bool _charDetected;
		/// <summary>
		/// Never cleared once set, so checkFail stops being called and the failure path runs from
		/// there only once.
		/// </summary>
		private bool _failed;
		/// <summary>
		/// Set whenever a cast finds nothing and never cleared; fail uses it to also report a
		/// missed router.
		/// </summary>
		private bool _routerMissSensor;

		private LaserState _state = LaserState.DEFAULT;

		public readonly List<PhysicsEntity> lasers = new List<PhysicsEntity>();
		public readonly List<PhysicsEntity> sensors = new List<PhysicsEntity>();
		public readonly List<PhysicsEntity> routers = new List<PhysicsEntity>();
		/// <summary>
		/// Per-trace copies of routers and sensors; every one a beam hits is removed, so what
		/// remains after a trace are the ones no beam reached.
		/// </summary>
		public readonly List<PhysicsEntity> cachedRouters = new List<PhysicsEntity>();
		public readonly List<PhysicsEntity> cachedSensors = new List<PhysicsEntity>();
		
		private readonly SpriteRenderer[] _raySprites = new SpriteRenderer[MAX_SEGMENTS];
		private readonly SpriteRenderer[] _rayStartSprites = new SpriteRenderer[MAX_SEGMENTS];
		private readonly SpriteRenderer[] _rayFinishSprites = new SpriteRenderer[MAX_SEGMENTS];
		private readonly MovieClipRenderer[] _sensorsCenters = new MovieClipRenderer[MAX_SENSORS];
		private readonly Segment[] _segments = new Segment[MAX_SEGMENTS];
		/// <summary>
		/// Positions of the sensors hit in the current active trace, used to place the sensor
		/// centre clips.
		/// </summary>
		private readonly List<Vector2> _reachedSensors = new List<Vector2>();


		public SLaserController()
		{
			_raycastDelegate = rayCastDelegate;
			allocateSprites();
		}

		/// <summary>
		/// Returns the engine's existing controller or creates and adds one, so every laser
		/// processor on a location registers into the same instance.
		/// </summary>
		public static SLaserController getLocInstance(GameLocation loc)
		{
			SLaserController inst = loc.engine.getComponentByType<SLaserController>();
			if (inst == null)
			{
				loc.engine.addComponent(inst = new SLaserController());
			}
			return inst;
		}

		public LaserState state
		{
			get { return _state; }
			// Every state change is also written to the console.
			set
			{
				_state = value;
				Console.WriteLine(_state);
			}
		}
		
		protected override void onInitialize()
		{
			setRenders(LocBundle.mcLaserDeviceSafe);
			isUpdatable = true;
			// Makes the first update after initialization run the start sequence.
			state = LaserState.START_ANIMATION_PLAYED;
		}

		/// <summary>
		/// Gives every laser emitter a new clip from res and plays it; used for the safe look at
		/// start and the unsafe look on failure.
		/// </summary>
		private void setRenders(MovieClipResource res)
		{
			foreach (PhysicsEntity entity in lasers)
			{
				entity.renderer = new MovieClipRenderer(res);
				AnimationUtil.play(entity.renderer);
			}
		}

		/// <summary>
		/// The checks run in order within one update, so a goal found by checkIfGoal during ACTIVE
		/// fades the rays in that same update. DEFAULT does nothing here; it holds during the
		/// grow-in until the closing tween sets ACTIVE, and after the goal fade.
		/// </summary>
		protected override void onUpdate()
		{
			if (state == LaserState.START_ANIMATION_PLAYED)
			{
				processStartAnimation();
				state = LaserState.DEFAULT;
			}
			if (state == LaserState.ACTIVE)
			{
				processActive();
				checkIfGoal();
			}
			if (state == LaserState.CHAR_REACHED_GOAL)
			{
				processCharReachedGoal();
				state = LaserState.DEFAULT;
			}
		}

		/// <summary>
		/// Traces once only to learn segment positions and lengths for the grow-in; updateSprites
		/// is not called, so start and finish sprites are not shown yet.
		/// </summary>
		private void processStartAnimation()
		{
			_segmentCount = 0;
			fillElementCacheLists();
			processLasers();
			playRaysStartAnimation();
		}

		private void processCharReachedGoal()
		{
			// Fades only the main ray sprites of the last trace's segments; start and finish
			// sprites are left as they are.
			for (Int32 i = 0; i < MAX_SEGMENTS; i++)
			{
				SpriteRenderer sprRenderer = _raySprites[i];
				if (i < _segmentCount)
				{
					TweenUtil.tween(loc.engine, sprRenderer.sprite, 300, DisplayObject.ALPHA, 0f);
				}
			}
		}

		/// <summary>
		/// Starts from an empty trace each frame so segments and reached sensors follow the current
		/// positions of routers and characters.
		/// </summary>
		private void processActive()
		{
			_segmentCount = 0;
			_reachedSensors.Clear();
			fillElementCacheLists();
			processLasers();
			updateSprites();
			if (!_failed)
			{
				checkFail();
			}
		}

		private void playRaysStartAnimation()
		{
			// Segments grow one after another: each waits until delay, plays the start sound, then
			// widens to its length over length/6 ms. For example, a first segment of length 600
			// starts at 800 ms and grows for 100 ms, so the next one starts at 1020 ms.
			Int32 delay = 800;
			for (Int32 i = 0; i < MAX_SEGMENTS; i++)
			{
				SpriteRenderer ray = _raySprites[i];
				Segment segment = _segments[i];
				if (i < _segmentCount)
				{
					if (ray.parent == null)
					{
						loc.engine.addComponent(ray);
						loc.foreLayer.addChild(ray.sprite);
						ray.sendToBack();
					}
					ray.position = segment.begin;
					ray.rotation = (Single) GeomUtil.getAngle(segment.begin, segment.end);
					Int32 duration = (Int32) segment.length / 6;
					engine.tweenManager.tween(ray.sprite).duration(delay).onComplete(
						() => {
							SoundHelper.playShort(SoundRes.laser_start);
						})
					.tween(duration, DisplayObject.WIDTH, segment.length);
					delay += duration + 120;
				}
			}
			// Fires after the last accumulated delay, so ACTIVE begins only once every ray has
			// grown in.
			engine.tweenManager.tween(this).duration(delay).onComplete(
				() =>
				{
					state = LaserState.ACTIVE;
				});
		}
		
		private void checkIfGoal()
		{
			if (loc.gameState == GameState.GOAL)
			{
				state = LaserState.CHAR_REACHED_GOAL;
			}
		}

		/// <summary>
		/// _charDetected carries the previous trace's character hit into this call; a trace that
		/// follows one without a character hit resets the count to zero.
		/// </summary>
		private void processLasers()
		{
			if (_charDetected)
			{
				_charsDetectedFrames++;
				_charDetected = false;
			}
			else
			{
				_charsDetectedFrames = 0;
			}
			foreach (PhysicsEntity laser in lasers)
			{
				processLaser(laser);
			}
			// Runs only after all lasers are traced, since a sensor or router hit by any beam must
			// first be removed from the cached lists.
			failNotReachedSensors();
			failNotReachedRouters();
		}

		private void checkFail()
		{
			// Fails when any sensor was left unreached in this trace; with an empty sensors list
			// this never fails.
			_failed = cachedSensors.Count != 0 || _failed;
			if (_failed)
			{
				setRenders(LocBundle.mcLaserDeviceUnsafe);
				fail();
			}
		}

		private void fillElementCacheLists()
		{
			cachedRouters.Clear();
			foreach (PhysicsEntity router in routers)
			{
				cachedRouters.Add(router);
			}
			cachedSensors.Clear();
			foreach (PhysicsEntity sensor in sensors)
			{
				cachedSensors.Add(sensor);
			}
		}
		
		/// <summary>
		/// Each loop step casts one ray and adds one segment. Only a router hit continues the loop,
		/// from the router's own start point and angle; a sensor, a character, any other body or an
		/// empty cast ends this laser's beam, as does reaching the shared segment limit.
		/// </summary>
		private void processLaser(PhysicsEntity laser)
		{
			Vector2 startPoint = laser.position.toVector();
			Vector2 endPoint = getEndPoint(startPoint, laser.rotation.angle);

			while (_segmentCount < MAX_SEGMENTS)
			{
				_raycastResult = false;
				loc.world.rayCast(_raycastDelegate, startPoint, endPoint);
				if (!_raycastResult)
				{
					processRaycastFailed(startPoint, endPoint);
					break;
				}
				processRaycastResult(ref startPoint, ref endPoint);

				if (_raycastTag == PhysicsTag.LASER_SENSOR)
				{
					break;
				}
				else if (_raycastTag != PhysicsTag.LASER_ROUTER)
				{
					break;
				}
			}
		}

		/// <summary>
		/// The segment ends at the hit point. startPoint and endPoint are replaced only on a router
		/// hit, which is what lets processLaser continue the beam.
		/// </summary>
		private void processRaycastResult(ref Vector2 startPoint, ref Vector2 endPoint)
		{
			ref Segment segment = ref _segments[_segmentCount];
			segment = new Segment(startPoint, _raycastPoint);
			_segmentCount++;

			if (_raycastTag == PhysicsTag.CHAR_RED || _raycastTag == PhysicsTag.CHAR_PURPLE)
			{
				_charDetected = true;
				_raycastResult = false;
			}
			
			if (_raycastTag == PhysicsTag.CHAR_RED && _charsDetectedFrames > FRAMES_TO_DETECT_CHAR)
			{
				loc.charRed.dispatchDetectedByLaserEvent();
			}
			
			if (_raycastTag == PhysicsTag.CHAR_PURPLE && _charsDetectedFrames > FRAMES_TO_DETECT_CHAR)
			{
				loc.charPurple.dispatchDetectedByLaserEvent();
			}

			if (_raycastTag == PhysicsTag.LASER_SENSOR)
			{
				// Sensor and router entities hold their controller in state, and the cast relies
				// on tagged entities being set up that way.
				LaserSensorController ctrl = (LaserSensorController)_raycastEntity.state;
				ctrl.turnedOn = true;
				// The check covers a sensor hit a second time in one trace, after its first hit
				// already removed it.
				if (cachedSensors.Contains(_raycastEntity))
				{
					cachedSensors.Remove(_raycastEntity);
				}
				_reachedSensors.Add((Vector2)_raycastEntity.position);
			}
			
			if (_raycastTag == PhysicsTag.LASER_ROUTER)
			{
				LaserRouterController routerController = (LaserRouterController)_raycastEntity.state;
				routerController.turnedOn = true;
				startPoint = routerController.getStartPoint();
				endPoint = getEndPoint(startPoint, routerController.getAngle());
				if (cachedRouters.Contains(_raycastEntity))
				{
					cachedRouters.Remove(_raycastEntity);
				}
			}
		}

		/// <summary>
		/// With no hit, the segment runs its full length to endPoint, beyond the location edge.
		/// </summary>
		private void processRaycastFailed(Vector2 startPoint, Vector2 endPoint)
		{
			ref Segment segment = ref _segments[_segmentCount];
			segment = new Segment(startPoint, endPoint);
			_segmentCount++;
			_routerMissSensor = true;
		}

		private void failNotReachedSensors()
		{
			foreach (PhysicsEntity entity in cachedSensors)
			{
				LaserSensorController ctrl = (LaserSensorController)entity.state;
				ctrl.turnedOn = false;
			}
		}

		private void failNotReachedRouters()
		{
			foreach (PhysicsEntity entity in cachedRouters)
			{
				LaserRouterController ctrl = (LaserRouterController)entity.state;
				ctrl.turnedOn = false;
			}
		}

		/// <summary>
		/// Projects MAX_SEGMENT_LENGTH from startPoint along angle in radians; for example, angle 0
		/// moves only along X.
		/// </summary>
		private Vector2 getEndPoint(Vector2 startPoint, Double angle)
		{
			Single dx = (Single) (MAX_SEGMENT_LENGTH * Math.Cos(angle));
			Single dy = (Single) (MAX_SEGMENT_LENGTH * Math.Sin(angle));
            return new Vector2(startPoint.X + dx, startPoint.Y + dy);
        }

		/// <summary>
		/// Returning -1 skips physics sensor fixtures and lamps so beams pass through them, and
		/// returning fraction shortens the ray to this hit, leaving the fields holding the nearest
		/// blocking fixture.
		/// </summary>
		private Single rayCastDelegate(PhysicsFixture fixture, Vector2 point, Vector2 normal, Single fraction)
		{
			if (fixture.isSensor || isIgnoredTag(fixture))
			{
				return -1;
			}
			_raycastPoint = point;
			_raycastResult = true;
			_raycastTag = fixture.getTag();
			_raycastEntity = fixture.getPhysicsEntity();
			return fraction;
		}

		static Boolean isIgnoredTag(PhysicsFixture fixture)
		{
			return fixture.getTag() == PhysicsTag.LAMP;
		}

		/// <summary>
		/// Renderers are created once for the maximum counts and only attached or detached later,
		/// so tracing allocates no renderers.
		/// </summary>
		private void allocateSprites()
		{
			for (Int32 i = 0; i < MAX_SEGMENTS; i++)
			{
				_raySprites[i] = new SpriteRenderer(LocBundle.laser_ray);
				_rayStartSprites[i] = new SpriteRenderer(LocBundle.laser_out_animation);
				_rayFinishSprites[i] = new SpriteRenderer(LocBundle.laser_out_animation);
				AnimationUtil.play(_raySprites[i]);
				AnimationUtil.play(_rayStartSprites[i]);
				AnimationUtil.playReverse(_rayFinishSprites[i]);
			}
			for (Int32 i = 0; i < MAX_SENSORS; i++)
			{
				_sensorsCenters[i] = new MovieClipRenderer(LocBundle.mcLaserSensorCenter);
				AnimationUtil.play(_sensorsCenters[i]);
			}
		}

		/// <summary>
		/// Attaches renderers lazily for used segments and detaches those past _segmentCount. The
		/// finish sprite is rotated by pi so it faces back along the beam from the end point.
		/// </summary>
		private void updateSprites()
		{
			for (Int32 i = 0; i < MAX_SEGMENTS; i++)
			{
				SpriteRenderer ray = _raySprites[i];
				SpriteRenderer rayFrom = _rayStartSprites[i];
				SpriteRenderer rayTo = _rayFinishSprites[i];
				Segment segment = _segments[i];
				if (i < _segmentCount)
				{
					if (ray.parent == null)
					{
						loc.engine.addComponent(ray);
						loc.foreLayer.addChild(ray.sprite);
						ray.sendToBack();
					}
					if (rayFrom.parent == null)
					{
						loc.engine.addComponent(rayFrom);
						loc.foreLayer.addChild(rayFrom.sprite);
					}
					if (rayTo.parent == null)
					{
						loc.engine.addComponent(rayTo);
						loc.foreLayer.addChild(rayTo.sprite);
					}
					ray.position = segment.begin;
					rayFrom.position = segment.begin;
					rayTo.position = segment.end;
					ray.width = segment.length;
					Single angle = (Single) GeomUtil.getAngle(segment.begin, segment.end);
					ray.rotation = angle;
					rayFrom.rotation = angle;
					rayTo.rotation = (Single) (angle - Math.PI);
				}
				else
				{
					if (ray.parent != null)
					{
						ray.removeSelf();
						ray.sprite.detachFromContainer();
					}
					if (rayFrom.parent != null)
					{
						rayFrom.removeSelf();
						rayFrom.sprite.detachFromContainer();
					}
					if (rayTo.parent != null)
					{
						rayTo.removeSelf();
						rayTo.sprite.detachFromContainer();
					}
				}
			}
			for (Int32 i = 0; i < MAX_SENSORS; i++)
			{
				MovieClipRenderer clip = _sensorsCenters[i];
				if (i < _reachedSensors.Count)
				{
					if (clip.parent == null)
					{
						// Position is set only when the clip is attached; a clip already shown is
						// not moved.
						clip.position = _reachedSensors[i];
						loc.engine.addComponent(clip);
						loc.foreLayer.addChild(clip.clip);
						clip.bringToTop();
					}
				}
				else
				{
					if (clip.parent != null)
					{
						clip.removeSelf();
						clip.clip.detachFromContainer();
					}
				}
			}
		}

		/// <summary>
		/// Acts only while the game is ACTIVE and the level fail action is not yet initialized; the
		/// alarm and the missed-router report happen together with the fail action.
		/// </summary>
		private void fail()
		{
			if (loc.gameState == GameState.ACTIVE)
			{
				if (!loc.actorsPool.levelFailAction.isInitialized)
				{
					LevelFailAction.execute();
					AlarmEffect effect = new AlarmEffect(LocBundle.mcAlarmLight, loc.foreLayer, AppContext.appSize);
					loc.engine.addComponent(effect);
					if (_routerMissSensor)
					{
						loc.onLaserMissRouter();
					}
				}
			}
            
		}
		
		
		/// <summary>
		/// Works only while ACTIVE. Pressing the selected router hides its arrows and clears the
		/// selection. Pressing another router hides the old arrows, shows the new ones, pulses its
		/// clip to 1.2 scale and back over 100 ms each, and dispatches the touch event.
		/// </summary>
		public void handleRouterPress(LaserRouterController router)
		{
			if (state == LaserState.ACTIVE)
			{
				if (_activeRouter != null)
				{
					_activeRouter.arrowsVisible = false;
				}
				if (_activeRouter == router)
				{
					_activeRouter = null;
				}
				else
				{
					_activeRouter = router;
					_activeRouter.arrowsVisible = true;
					TweenUtil.tweenSelf(_activeRouter.clip, 100, DisplayObject.SCALE_XY, 1.2f)
					.tween(100, DisplayObject.SCALE_XY, 1f);
					loc.dispatchRouterTouchEvent();
				}
            }
		}
	}
}
