/*
 * Draws one page dot per frame of a movie clip and lights the dot that matches the clip's current
 * frame. addIndicators must run before refreshIndicators, which needs the clip.
 */
namespace Lightomania.UserInterface.Controls
{
	using System.Collections.Generic;
	using RallaTo.Display;
	using RallaTo.Engine.Resources;
	using Bundles;
	using Microsoft.Xna.Framework;

	class MovieClipPageIndicatorController
	{
		MovieClip                    _clip;
		Sprite                       _activeIndicator;
		List<Sprite>                 _indicators = new List<Sprite>(); 
		DisplayContainer             _container  = new DisplayContainer();

		public MovieClipPageIndicatorController()
		{
			
		}

		public void addIndicators(MovieClip clip)
		{
			_clip = clip;

			// Dots sit 1.5 widths apart; with a 20 px res they land at x 0, 30 and 60.
			for (var i = 0; i < _clip.totalFrames; i++)
			{
				var indicator = new Sprite(res);
				indicator.position = new Vector2(i * 1.5f * res.width, 0);
				indicator.parent   = _container;
				_indicators.Add(indicator);
			}

			refreshIndicators();
		}

		public void refreshIndicators()
		{
			// Only the previously lit dot is reset; the clip's currentFrame must be below the dot
			// count.
			if (_activeIndicator != null)
			{
				_activeIndicator.currentFrame = 0;
			}

			_activeIndicator = _indicators[_clip.currentFrame];
			_activeIndicator.currentFrame = 1;
		}

		/// <summary>
		/// Read at each addIndicators call, so a change applies only to dots made after it.
		/// </summary>
		public SpriteResource res = CommonBundle.icon_page;

		public DisplayContainer container
		{
			get { return _container; }
		}
	}
}
