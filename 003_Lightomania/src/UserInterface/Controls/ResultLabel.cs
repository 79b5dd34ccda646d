using RallaTo.Display;
using RallaTo.Engine.Resources;
using RallaTo.Motion;
using RallaTo.Motion.Properties;
using Lightomania.Abstracts;
using Lightomania.Bundles;
namespace Lightomania.UserInterface.Controls
{
	/// <summary>
	/// Ribbon banner made of two mirrored tape halves over two mirrored shadows, with a yellow
	/// caption that defaults to the "greate" message.
	/// </summary>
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
			// The purple tape uses a larger shadow scale and different offsets; num is the shadow
			// scale, num2 the vertical offset, num3 and num4 the left and right shadow shifts.
			float num = (this._type == ResultLabel.TapeType.PURPLE) ? 1.13f : 1f;
			int num2 = (this._type == ResultLabel.TapeType.PURPLE) ? -55 : -50;
			int num3 = (this._type == ResultLabel.TapeType.PURPLE) ? 40 : 35;
			int num4 = (this._type == ResultLabel.TapeType.PURPLE) ? -80 : -35;
			SpriteResource reswawn = (this._type == ResultLabel.TapeType.PURPLE) ? CommonBundle.tape_purple : CommonBundle.tape_blue;
			Sprite sprite = new Sprite(CommonBundle.tape_shadow);
			sprite.parent = this;
			sprite.position = DisplayObject.V(-sprite.width * num + (float)num3, (float)num2 * num);
			sprite.scaleXY = num;
			Sprite sprite2 = new Sprite(CommonBundle.tape_shadow);
			// Negative scaleX mirrors the right-hand shadow, so its X is shifted by its own width
			// to stay on the right side.
			sprite2.scaleX = -1f * num;
			sprite2.scaleY = num;
			sprite2.parent = this;
			sprite2.position = DisplayObject.V(sprite2.width * num + (float)num4, (float)num2 * num);
			Sprite sprite3 = new Sprite(reswawn);
			sprite3.parent = this;
			sprite3.position = DisplayObject.V(-sprite3.width, (float)num2);
			Sprite sprite4 = new Sprite(reswawn);
			// Mirrored copy of the left tape; with X = width it meets the left half at 0.
			sprite4.scaleX = -1f;
			sprite4.parent = this;
			sprite4.position = DisplayObject.V(sprite4.width, (float)num2);
			this._caption = new LimitedWidthTextField(AppFont.FONT_70);
			this._caption.color = FontColor.YELLOW;
			this._caption.text = AppControl.messages.greate;
			this._caption.textField.hAlignment = HAlign.CENTER;
			this._caption.textField.vAlignment = VAlign.MIDDLE;
			this._caption.textField.shadowColor = FontColor.LEVEL_COMPLETE_CAPTION_SHADOW;
			this._caption.textField.shadowOffset = DisplayObject.V(0f, -5f);
			this._caption.position = DisplayObject.V(0f, 5f);
			// The caption is capped at 430 px wide.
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
