/*
 * Advances a level button field's shared wave phase by 0.03 per update, wrapping by 2π once past
 * 2π, so one cycle takes about 210 updates.
 */
using RallaTo.Engine.Core;
namespace Lightomania.UserInterface.LevelsPack
{
	internal class FieldPhaseController : Component
	{
		private LevelButtonField _field;

		public const double ANGLE_SPEED = 0.03;

		public FieldPhaseController (LevelButtonField field)
		{
			this._field = field;
		}

		protected override void onInitialize ()
		{
			base.isUpdatable = true;
		}

		protected override void onUpdate ()
		{
			this._field.phase = this._field.phase + 0.03;
			if (this._field.phase > 6.2831853071795862) {
				this._field.phase -= 6.2831853071795862;
			}
		}
	}
}
