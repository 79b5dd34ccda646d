using System;
using RallaTo.Display;
using RallaTo.Engine.Resources;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Elements;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Controllers
{
	/// <summary>
	/// Shadow of an actor on the back wall, cast by the lamp: it lies beyond the actor on the line
	/// from the lamp, moved away by shiftPercent of their distance but no more than maxShift.
	/// </summary>
	public class ActorWallShadowController : LocController
	{
		private readonly Sprite _shadow;
		private readonly float _shiftPercent;
		private readonly float _maxShift;
		private ActorEntity _actor;

		public ActorWallShadowController(SpriteResource resource, float shiftPercent, float maxShift)
		{
			_shadow = new Sprite(resource);
			_shiftPercent = shiftPercent;
			_maxShift = maxShift;
		}

		protected override void onInitialize()
		{
			isUpdatable = true;
			_actor = (ActorEntity)parent;
			loc.wallShadowLayer.addChild(_shadow);
			onUpdate();
		}

		protected override void onDispose()
		{
			_shadow.detachFromContainer();
		}

		protected override void onUpdate()
		{
			Vector2 position = _actor.position.vector;
			Vector2 fromLamp = loc.lamp != null ? position - loc.lamp.position.vector : Vector2.Zero;
			float distance = fromLamp.Length();
			float shift = Math.Min(distance * _shiftPercent / 100, _maxShift);
			_shadow.position = distance > 0 ? position + fromLamp / distance * shift : position;
		}
	}
}
