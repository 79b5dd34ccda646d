/*
 * Traces one beam per update from the entity this controller is attached to, reflecting it off
 * each fixture it hits, and draws every segment as a sprite on the shadows layer. onInitialize
 * takes the parent as the emitter, so the controller must be added as a component of a
 * PhysicsEntity. findSegments rebuilds up to 32 segments from scratch, then updateSprites
 * attaches, reshapes or detaches the pooled sprites to match.
 */
using System;
using Lightomania.Location.Abstracts;
using Lightomania.Physics;
using Microsoft.Xna.Framework;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Geom;
using RallaTo.Engine.Renderers;

namespace Lightomania.Location.Elements.Laser
{
	public class WLaserController : LocController
	{
		private const int MAX_SEGMENTS = 32;
        
		private RayCastDelegate _raycastDelegate;
		private PhysicsEntity _laser;
		private int _segmentCount;
		private Vector2 _raycastPoint;
		private Vector2 _raycastNormal;
		private Single _raycastFraction;
		private Boolean _raycastResult;
		private FixtureData _fixtureData;

		private readonly Segment[] _segments = new Segment[MAX_SEGMENTS];
		private readonly Sprite[] _sprites = new Sprite[MAX_SEGMENTS];

		public WLaserController()
		{
		}

		protected override void onInitialize()
		{
			isUpdatable = true;
			allocateSprites();
			_laser = (PhysicsEntity)parent;
			_raycastDelegate = rayCastDelegate;
		}

		protected override void onUpdate()
		{
			findSegments();
			updateSprites();
		}

		private void findSegments()
		{
			Vector2 startPoint = _laser.position.toVector();
			Vector2 endPoint = getEndPoint(startPoint, _laser.rotation.angle);
			
			_segmentCount = 0;
			// Each hit adds a segment ending at the hit point and restarts the ray there, turned
			// by a reflection angle derived from the incoming direction and the hit normal. The
			// loop ends when a cast finds nothing or the array is full.
			while (true)
			{
				_raycastResult = false;
				LocController.loc.world.rayCast(_raycastDelegate, startPoint, endPoint);
				if (!_raycastResult)
				{
					break;
				}
				ref Segment segment = ref _segments[_segmentCount];
				segment = new Segment(startPoint, _raycastPoint);
				_segmentCount++;
				if (_segmentCount >= MAX_SEGMENTS)
				{
					break;
				}

				startPoint = _raycastPoint;
				Double diffAngle = GeomUtil.getAngleDiff(endPoint - startPoint, _raycastNormal);
				Double angle = GeomUtil.getAngle(endPoint, startPoint) + 2 * diffAngle;
				endPoint = getEndPoint(startPoint, angle);
			}
			// After a miss, the open segment runs on to endPoint; when the array filled, no
			// segment is added.
			if (_segmentCount < MAX_SEGMENTS)
			{
				ref Segment segment = ref _segments[_segmentCount];
				segment = new Segment(startPoint, endPoint);
				_segmentCount++;
			}
		}

		/// <summary>
		/// Uses width plus height as the length, which is never shorter than the diagonal; for
		/// example, 800 and 600 give 1400 against a diagonal of 1000.
		/// </summary>
		private Vector2 getEndPoint(Vector2 startPoint, Double angle)
		{
			Int32 r = (Int32) (LOC_WIDTH + LOC_HEIGHT);
			Single dx = (Single) (r * Math.Cos(angle));
			Single dy = (Single) (r * Math.Sin(angle));
            return new Vector2(startPoint.X + dx, startPoint.Y + dy);
        }

		private Single rayCastDelegate(PhysicsFixture fixture, Vector2 point, Vector2 normal, Single fraction)
		{
			_raycastPoint = point;
			_raycastNormal = normal;
			_raycastFraction = fraction;
			_raycastResult = true;
			_fixtureData = (FixtureData)fixture.boxFixture.UserData;
			// Returning the fraction clips the ray here, so the last report is the nearest hit.
			return fraction;
		}

		private void allocateSprites()
		{
			for (int i = 0; i < MAX_SEGMENTS; i++)
			{
				_sprites[i] = new Sprite();
			}
		}

		/// <summary>
		/// Used segments always fill a prefix of the array, so the attached sprites do too; the
		/// first unused sprite with no parent means none after it is attached, which is what the
		/// break relies on.
		/// </summary>
		private void updateSprites()
		{
			for (int i = 0; i < MAX_SEGMENTS; i++)
			{
				ref Sprite sprite = ref _sprites[i];
				ref Segment segment = ref _segments[i];
				if (i < _segmentCount)
				{
					if (sprite.parent == null)
					{
						sprite.parent = LocController.loc.shadowsLayer;
					}
					sprite.position = segment.begin;
					sprite.width = segment.length;
					sprite.rotation = (Single) GeomUtil.getAngle(segment.begin, segment.end);
				}
				else if (sprite.parent != null)
				{
					sprite.detachFromContainer();
				}
				else
				{
					break;
				}
			}
		}
	}
}
