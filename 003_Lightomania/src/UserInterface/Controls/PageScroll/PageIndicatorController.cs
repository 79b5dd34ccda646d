/*
 * Keeps one dot per page renderer and lights the dots whose page has selected set.
 */
namespace Lightomania.UserInterface.Controls.PageScroll
{
	using System.Collections.Generic;
	using RallaTo.Display;
	using RallaTo.Engine.Resources;
	using Bundles;
	using Microsoft.Xna.Framework;

	class PageIndicatorController
	{
		Dictionary<PageRendererBase, Sprite> _indicators = new Dictionary<PageRendererBase, Sprite>(); 
		DisplayContainer                     _container  = new DisplayContainer();

		public PageIndicatorController()
		{
			
		}

		public void addIndicators(List<PageRendererBase> packs)
		{
			foreach (var i in packs)
			{
				var indicator     = new Sprite(res);
				// Position comes from the current count, so a later call appends to the row; a
				// page already present makes Dictionary.Add throw.
				indicator.position = new Vector2(_indicators.Count * 1.5f * res.width, 0);
				indicator.parent   = _container;
				_indicators.Add(i, indicator);
			}

			refreshIndicators();
		}

		public void refreshIndicators()
		{
			foreach (var indicator in _indicators)
			{
				// Frame 1 for selected pages, frame 0 otherwise; call this after selection
				// changes.
				indicator.Value.currentFrame = indicator.Key.selected ? 1 : 0;
			}
		}

		public SpriteResource res = CommonBundle.icon_page;

		public DisplayContainer container
		{
			get { return _container; }
		}
	}
}
