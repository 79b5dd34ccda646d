/*
 * A row of three activation flashes that light up one by one as flashCount grows. Each time the
 * count is set, every flash below the count that has not started yet begins to play.
 */
using System.Collections.Generic;
using RallaTo.Display;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Microsoft.Xna.Framework;
using RallaTo.Display.Utils;

namespace Lightomania.UserInterface.Controls
{
	class UIFlashesLabel : AppControl
	{
		private const int MAX_FLASHES = 3;
		private const int SPACING = 0;

		private int _flashCount = 0;

		private List<MovieClip> _flashes = new List<MovieClip>();

		public UIFlashesLabel()
		    : base()
		{
			construct();
		}
		void construct()
		{
			for (var i = 0; i < MAX_FLASHES; i++)
			{
				var flash = new MovieClip(CommonBundle.flash_activation);
				// Spacing uses the unscaled width times 0.8, which matches the 0.8 scale set next,
				// so the flashes sit edge to edge.
				flash.position = new Vector2((flash.width * 0.8f) * i, 0);
				flash.scaleXY = 0.8f;
				_flashes.Add(flash);
				addChild(flash);
			}
			updateState();
		}
		private void updateState()
		{
			for (var i = 0; i < MAX_FLASHES; i++)
			{
				if (_flashCount > i && _flashes[i].currentFrame == 0)
				{
					_flashes[i].playToEnd();
				}
			}
		}

		public int flashCount
		{
			get { return _flashCount; }
			set
			{
				_flashCount = value;
				updateState();
			}
		}
	}
}
