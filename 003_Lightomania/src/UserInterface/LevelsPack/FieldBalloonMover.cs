/*
 * Bobs a level button vertically in a wave that runs across the level grid, driven by its field's
 * shared phase.
 */
using System;
using RallaTo.Engine.Core;
using Microsoft.Xna.Framework;
namespace Lightomania.UserInterface.LevelsPack
{
	internal class FieldBalloonMover : Component
	{
		private const float AMPLITUDE = 10f;

		private const float SMOOTHING = 0.3f;

		private Vector2 _balloonPosition;

		private Vector2 _fieldPosition;

		private LevelButtonField _field;

		private readonly LevelButton _button;

		public FieldBalloonMover (LevelButtonField field, LevelButton button)
		{
			this._field = field;
			this._button = button;
		}

		protected override void onInitialize ()
		{
			base.isUpdatable = true;
			this._balloonPosition = this._button.position;
			this._fieldPosition = this._balloonPosition;
		}

		protected override void onUpdate ()
		{
			// The column shifts the phase by up to a full turn, the row by up to half a turn.
			double phase = this._field.phase + (double)this._button.index.j / (double)this._field.colsCount * 2.0 * Math.PI + (double)this._button.index.i / (double)this._field.rowsCount * 1.0 * Math.PI;
			double bobOffset = 10.0 * Math.Cos (phase);
			double deltaY = (double)this._fieldPosition.Y + bobOffset - (double)this._balloonPosition.Y;
			float deltaX = this._fieldPosition.X - this._balloonPosition.X;
			Vector2 step = new Vector2 (deltaX * 0.3f, (float)deltaY * 0.3f);
			// Both stored positions start equal and stay unchanged, so Y stays within 0.3 × 10 = 3
			// of its start.
			this._button.position = this._balloonPosition + step;
		}
	}
}
