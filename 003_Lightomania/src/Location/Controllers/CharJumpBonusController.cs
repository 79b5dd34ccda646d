using Lightomania.Location.Abstracts;
using Lightomania.UserInterface.Controls;

namespace Lightomania.Location.Controllers
{
	/// <summary>
	/// Keeps the HUD jump counter in step with the level: each jump is counted and pulses the bonus
	/// icon, and going over the level's jump limit turns the panel to its fail look.
	/// </summary>
	internal class CharJumpBonusController : LocController
	{
		private readonly LocJumpsInfoPanel _panel;

		public CharJumpBonusController(LocJumpsInfoPanel panel)
		{
			_panel = panel;
		}

		protected override void onInitialize()
		{
			loc.jumpCountChangeEvent += onJumpCountChange;
		}

		protected override void onDispose()
		{
			loc.jumpCountChangeEvent -= onJumpCountChange;
		}

		private void onJumpCountChange()
		{
			_panel.totalJumps = loc.jumpsCount;
			if (loc.jumpsCount <= loc.levelConfig.maxJumps)
			{
				_panel.showJumpEffect();
			}
			else if (!_panel.isFailState)
			{
				_panel.setFailState();
			}
		}
	}
}
