/*
 * Draws a sticky pad as a back sprite, a front sprite and an optional extra front sprite, all tied
 * to the parent actor's position and rotation. A character collision starts a short wobble.
 * processCharCollision sets a negative amplitude and turns updates on. Each onUpdate then decays
 * the amplitude toward zero while scaling front and back by the cosine and sine of a growing
 * phase. Once the amplitude reaches zero it restores scale 1 and stops updating.
 */
using System;
using RallaTo.Display.Utils;
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;
using Lightomania.Location.Abstracts;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Sticky
{
	public class StickyRenderer : LocController
	{
		/// <summary>
		/// Radius of the round pad's sticky circle.
		/// </summary>
		public const float RADIUS = 30;

		private readonly SpriteResource _backResource;
		private readonly SpriteResource _frontResource;
		private readonly SpriteResource _additionalFrontResource;

		private SpriteRenderer _frontRenderer;
		private SpriteRenderer _backRenderer;
		private SpriteRenderer _additionalFrontRenderer;

		/// <summary>
		/// Fallback anchor read from the extra front sprite's p_anchor point; it stays the zero
		/// vector when there is no extra sprite or no such point.
		/// </summary>
		private Vector2 _anchorPoint;
		private float _phase;
		private float _amplitude;

		protected ActorEntity sticky;

		public StickyRenderer(SpriteResource backResource, SpriteResource frontResource, SpriteResource additionalFrontResource = null)
		{
			_backResource = backResource;
			_frontResource = frontResource;
			_additionalFrontResource = additionalFrontResource;
		}

		protected override void onInitialize()
		{
			base.onInitialize();
			sticky = (ActorEntity)parent;
			if (_additionalFrontResource != null)
			{
				// This is read before any addRenderer call because addRenderer falls back to this
				// value for sprites that have no anchor of their own.
				_additionalFrontResource.points.TryGetValue("p_anchor", out _anchorPoint);
			}

			_backRenderer = new SpriteRenderer(_backResource);
			addRenderer(_backRenderer);
			_backRenderer.layer = loc.backElementsLayer;

			_frontRenderer = new SpriteRenderer(_frontResource);
			addRenderer(_frontRenderer);
			_frontRenderer.layer = loc.stickyFrontLayer;

			createReflector();

			if (_additionalFrontResource != null)
			{
				_additionalFrontRenderer = new SpriteRenderer(_additionalFrontResource);
				addRenderer(_additionalFrontRenderer);
				_additionalFrontRenderer.layer = loc.stickyFrontLayer;
			}
		}

		protected virtual void createReflector()
		{
		}

		public void processCharCollision(Vector2 velocity)
		{
			if (!isInitialized)
			{
				return;
			}
			// A speed of 5 gives an amplitude of -0.05, which onUpdate raises by 0.003 per tick,
			// so the wobble ends after 17 ticks.
			_amplitude = -0.01f * velocity.Length();
			_phase = 0;
			isUpdatable = true;
		}

		protected override void onUpdate()
		{
			_phase += 0.1f;
			_amplitude += 0.003f;
			if (_amplitude < 0)
			{
				// Only the lower bound can apply here, so a hard hit wobbles by at most 10% and
				// needs about 34 more ticks to settle from -0.1.
				_amplitude = MathHelper.Clamp(_amplitude, -0.1f, 0.1f);
				_frontRenderer.scaleXY = 1 + _amplitude * (float)Math.Cos(_phase);
				_backRenderer.scaleXY = 1 + _amplitude * (float)Math.Sin(_phase);
			}

			// Shifts the anchor by half the sprite size times the scale change, so a 60x40 sprite
			// at scale 1.05 moves by (1.5, 1).
			_frontRenderer.sprite.anchor = _anchorPoint +
			                               0.5f * GeomUtil.sizeVector(_frontRenderer.sprite.internalBounds) *
			                               (_frontRenderer.scaleXY - 1);
			_backRenderer.sprite.anchor = _anchorPoint +
			                              0.5f * GeomUtil.sizeVector(_backRenderer.sprite.internalBounds) *
			                              (_backRenderer.scaleXY - 1);

			if (_amplitude >= 0)
			{
				_frontRenderer.scaleXY = 1;
				_backRenderer.scaleXY = 1;
				isUpdatable = false;
			}
		}

		private void addRenderer(SpriteRenderer renderer)
		{
			renderer.renderPosition = sticky.position;
			renderer.renderRotation = sticky.rotation;

			Vector2 point;
			renderer.sprite.anchor = renderer.resource.points.TryGetValue("p_anchor", out point) ? point : _anchorPoint;

			addComponent(renderer);
		}
	}
}
