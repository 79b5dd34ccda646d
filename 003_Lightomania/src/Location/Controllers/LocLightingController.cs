using Lightomania.Location.Abstracts;
using Lightomania.Location.Shadow;

namespace Lightomania.Location.Controllers
{
	/// <summary>
	/// Lighting of a level: dark until play starts, then the lamp lights the room; it blinks while
	/// a character is held and narrows to the lamp at the goal.
	/// </summary>
	public class LocLightingController : LocController
	{
		private readonly GlobalShadowController _shadowController;
		private bool _lit;
		private bool _touched;
		private bool _goal;

		public LocLightingController(GlobalShadowController shadowController)
		{
			_shadowController = shadowController;
		}

		protected override void onInitialize()
		{
			isUpdatable = true;
		}

		protected override void onUpdate()
		{
			if (_goal) return;
			if (!_lit)
			{
				// GlobalShadowController starts with the dark model.
				if (loc.gameState != GameState.ACTIVE) return;
				_lit = true;
				_shadowController.setLightingModelLevel();
			}
			bool touched = loc.charTouched;
			if (touched == _touched) return;
			_touched = touched;
			if (touched)
			{
				_shadowController.setLightingModelTouchBlink();
			}
			else
			{
				_shadowController.setLightingModelLevel();
			}
		}

		public void goal()
		{
			_goal = true;
			_shadowController.setLightingModelGoal();
		}
	}
}
