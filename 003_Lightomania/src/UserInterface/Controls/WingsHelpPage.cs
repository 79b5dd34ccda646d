/*
 * A static help illustration: a formula background holding a flashes row, a jumps panel showing 0
 * of 5 and a pair of wings, each placed at a named point of the background asset. The tip text
 * sits above it. The formula container is centred on x = 0 and pushed down below the text.
 */
using Microsoft.Xna.Framework;
using RallaTo.Display;
using Lightomania.Bundles;
using Lightomania.Abstracts;
using Lightomania.Location;
using RallaTo.Display.Utils;
using Lightomania.Utils;
using Lightomania.Location.Elements;
using Lightomania.UserInterface.Controls;
using Lightomania.Data;

namespace Lightomania.UserInterface.Controls
{
	class WingsHelpPage : AppControl
	{
		private DisplayContainer _formulaContainer;

		public WingsHelpPage()
		    : base()
		{
			construct();
		}
		void construct()
		{
			_formulaContainer = new DisplayContainer();

			var backSprite = new MovieClip(CommonBundle.formula_back);
			backSprite.parent = _formulaContainer;

			var flashesLabel = new UIFlashesLabel();
			flashesLabel.parent = _formulaContainer;
			flashesLabel.position = CommonBundle.formula_back.points["p_flashLabel"];

			var jumpsLabel = new JumpsInfoPanel();
			jumpsLabel.totalJumps = 0;
			jumpsLabel.maxJumps = 5;
			jumpsLabel.position = CommonBundle.formula_back.points["p_jumpsInfo"];
			jumpsLabel.parent = _formulaContainer;

			var leftWing = new Sprite(CommonBundle.wing);
			// The negative X scale mirrors this wing. Both wings use the same named point, and the
			// right one is shifted 5 to the right.
			leftWing.scaleX = -0.65f;
			leftWing.scaleY = 0.65f;
			leftWing.position = CommonBundle.formula_back.points["p_leftWing"];

			var rightWing = new Sprite(CommonBundle.wing);
			rightWing.position = CommonBundle.formula_back.points["p_leftWing"] + DisplayObject.V(5, 0);
			rightWing.scaleXY = 0.65f;
			rightWing.parent = _formulaContainer;

			leftWing.parent = _formulaContainer;

			var winDetailsLabel = new TextField(this, AppFont.FONT_35);
			winDetailsLabel.size = new Vector2(400, 200);
			winDetailsLabel.position = DisplayObject.V((size.X - winDetailsLabel.size.X) * 0.5f, 0);
			winDetailsLabel.hAlignment = HAlign.CENTER;
			winDetailsLabel.text = AppControl.messages.formulaTip;

			_formulaContainer.parent = this;
			// This step depends on the text already being set, because its height, plus a gap of
			// 20, decides how far down the formula goes.
			_formulaContainer.position = DisplayObject.V(-_formulaContainer.internalBounds.Width * 0.5f, winDetailsLabel.textHeight + 20);
		}
	}
}
