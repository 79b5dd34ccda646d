using System;
using Microsoft.Xna.Framework;
using RallaTo.Display;
using Lightomania.Location.Abstracts;

namespace Lightomania.Location.Controllers
{
	/// <summary>
	/// On screens shorter than the level (loc.verticalScrollEnabled), scrolls the content up and
	/// down so the characters stay in view; elsewhere the content does not move.
	/// </summary>
	public class LocScrollController : LocController
	{
		private readonly DisplayContainer _content;

		public LocScrollController(DisplayContainer content)
		{
			_content = content;
		}

		protected override void onInitialize()
		{
			isUpdatable = true;
		}

		protected override void onUpdate()
		{
			if (!loc.verticalScrollEnabled) return;
			// The level is centred on the screen, so as much of it is hidden above as below.
			float hidden = Math.Max(0, loc.getDeviceConditionY());
			float target = MathHelper.Clamp(LOC_HEIGHT * 0.5f - charsCenterY(), -hidden, hidden);
			_content.y += (target - _content.y) * 0.1f;
		}

		private float charsCenterY()
		{
			if (loc.charRed != null && loc.charPurple != null) return (loc.charRed.position.vector.Y + loc.charPurple.position.vector.Y) * 0.5f;
			if (loc.charRed != null) return loc.charRed.position.vector.Y;
			if (loc.charPurple != null) return loc.charPurple.position.vector.Y;
			return LOC_HEIGHT * 0.5f;
		}
	}
}
