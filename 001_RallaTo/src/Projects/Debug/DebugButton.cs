/*
 * Draws a text button for the debug menu: a sprite background sized to the label's text plus 10×8
 * px padding, with the label drawn over it. Pressing halves the background alpha and releasing
 * restores the value set through backgroundAlpha. A disabled button dims to 0.2 alpha as a whole.
 */
using System;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.UserInterface.Controls;
using Microsoft.Xna.Framework;

namespace RallaTo.Projects.Debug
{
	public class DebugButton : ButtonBase
	{
		private string _text;
		private TextLabel _label;
		private Sprite _back;

		public DebugButton(string text, Action action)
			: this(text)
		{
			clickAction = it => action();
		}

		public DebugButton(string text)
		{
			_text = text;
			// construct must run before refresh, because refresh reads and resizes _label and
			// _back.
			construct();
			refresh();
		}

		private void refresh()
		{
			_label.ignoreCustomFont = true;
			_label.text = _text;
			// Sizes only the background here, e.g. text 60×20 gives a 70×28 background; the
			// label's own size and centering are set only through the size setter.
			_back.size = _label.textSize.roundToInt() + new Vector2(10, 8);
		}

		private void construct()
		{
			_back = new Sprite(this);
			_back.color = Color.Black;

			_label = new TextLabel(this, 42);
		}

		public override Vector2 size
		{
			get
			{
				return _back.size;
			}
			set
			{
				// Gives the label the same box as the background and centers the text in both
				// directions.
				_back.size = value;
				_label.size = _back.size;
				_label.hAlignment = HAlign.CENTER;
				_label.vAlignment = VAlign.MIDDLE;
			}
		}

		public Color backgroundColor
		{
			get
			{
				return _back.color;
			}
			set
			{
				_back.color = value;
			}
		}

		/// <summary>
		/// Remembered separately from _back.alpha so the released state can restore it after the
		/// pressed state halves it.
		/// </summary>
		private float _defaultAlpha = 1;
		public float backgroundAlpha
		{
			get
			{
				return _defaultAlpha;
			}
			set
			{
				_defaultAlpha = value;
				_back.alpha = value;
			}
		}

		protected override void onEnabledChange()
		{
			alpha = enabled ? 1 : 0.2f;
		}

		public TextLabel label
		{
			get
			{
				return _label;
			}
		}

		protected override void setPressedState()
		{
			_back.alpha = _defaultAlpha * 0.5f;
		}

		protected override void setReleasedState()
		{
			_back.alpha = _defaultAlpha;
		}

		public string text
		{
			get { return _text; }
			set
			{
				// Rebuilds the label and resizes the background only when the text actually
				// changes.
				if (_text != value)
				{
					_text = value;
					refresh();
				}
			}
		}
	}
}
