/*
 * Assembles a result banner from two tape halves and two shadow sprites, with each right half
 * mirrored by a negative horizontal scale, and a yellow caption on top. The tape type chosen at
 * construction picks the tape sprite and the shadow geometry; afterwards only the caption text can
 * change.
 */
using RallaTo.Display;
using RallaTo.Engine.Resources;
using RallaTo.Motion;
using RallaTo.Motion.Properties;
using Lightomania.Abstracts;
using Lightomania.Bundles;
namespace Lightomania.UserInterface.Controls
{
	internal class ResultLabel : AppControl
	{
		public enum TapeType
		{
			BLUE,
			PURPLE
		}
		private readonly ResultLabel.TapeType _type;
		private LimitedWidthTextField _caption;
		private string _text;
		public ResultLabel(ResultLabel.TapeType type = ResultLabel.TapeType.BLUE)
		{
			this._type = type;
			this.construct();
		}
		private void construct()
		{
			// The purple tape uses a larger shadow scale and different offsets.
			float shadowScale = (this._type == ResultLabel.TapeType.PURPLE) ? 1.13f : 1f;
			// Worked for PURPLE: the shadows sit at y = -55 * 1.13 = -62.15 and the left one at x
			// = -width * 1.13 + 40. BLUE gives y = -50 and x = -width + 35.
			int offsetY = (this._type == ResultLabel.TapeType.PURPLE) ? -55 : -50;
			int leftShadowShift = (this._type == ResultLabel.TapeType.PURPLE) ? 40 : 35;
			int rightShadowShift = (this._type == ResultLabel.TapeType.PURPLE) ? -80 : -35;
			SpriteResource tapeResource = (this._type == ResultLabel.TapeType.PURPLE) ? CommonBundle.tape_purple : CommonBundle.tape_blue;
			Sprite leftShadow = new Sprite(CommonBundle.tape_shadow);
			leftShadow.parent = this;
			leftShadow.position = DisplayObject.V(-leftShadow.width * shadowScale + (float)leftShadowShift, (float)offsetY * shadowScale);
			leftShadow.scaleXY = shadowScale;
			Sprite rightShadow = new Sprite(CommonBundle.tape_shadow);
			rightShadow.scaleX = -1f * shadowScale;
			rightShadow.scaleY = shadowScale;
			rightShadow.parent = this;
			rightShadow.position = DisplayObject.V(rightShadow.width * shadowScale + (float)rightShadowShift, (float)offsetY * shadowScale);
			Sprite leftTape = new Sprite(tapeResource);
			leftTape.parent = this;
			// The left tape ends at x = 0, and the mirrored right tape is placed at x = width so
			// the two halves meet at the caption's centre line.
			leftTape.position = DisplayObject.V(-leftTape.width, (float)offsetY);
			Sprite rightTape = new Sprite(tapeResource);
			rightTape.scaleX = -1f;
			rightTape.parent = this;
			rightTape.position = DisplayObject.V(rightTape.width, (float)offsetY);
			this._caption = new LimitedWidthTextField(AppFont.FONT_70);
			this._caption.color = FontColor.YELLOW;
			// The caption shows this default until text is set; the text getter returns null until
			// then, because only the setter writes _text.
			this._caption.text = AppControl.messages.greate;
			this._caption.textField.hAlignment = HAlign.CENTER;
			this._caption.textField.vAlignment = VAlign.MIDDLE;
			this._caption.textField.shadowColor = FontColor.LEVEL_COMPLETE_CAPTION_SHADOW;
			this._caption.textField.shadowOffset = DisplayObject.V(0f, -5f);
			this._caption.position = DisplayObject.V(0f, 5f);
			this._caption.width = 430f;
			this._caption.parent = this;
		}
		public string text
		{
			get
			{
				return this._text;
			}
			set
			{
				this._text = value;
				this._caption.text = this._text;
			}
		}
	}
}
