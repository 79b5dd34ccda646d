/*
 * A count label between two wing sprites, with an optional extra caption and an invisible click
 * area. The constructor builds the pieces, but layout happens only in validate. validate runs
 * whenever count or hAlignment is set, so one of them must be set before the icon is laid out. A
 * click on the transparent pixel button raises clickAction.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using Lightomania.Bundles;
using Lightomania.Utils;
using Lightomania.Abstracts;

namespace Lightomania.UserInterface.Controls
{
	class WingsCountIcon : AppControl
	{
		private RallaTo.Display.HAlign _hAlignment = RallaTo.Display.HAlign.CENTER;
		private TextLabel _label;
		private Sprite _leftWing;
		private Sprite _rightWing;

		public const float COMMON_WINGS_SCALE = 0.6f;
		public const float PACK_COMPLETE_WINGS_SCALE = 1.0f;

		private float _wingsScale;

		private const int RIGHT_OFFSET = 8;
		private const int LEFT_OFFSET = 8;

		private readonly string _iconText;
		private AppFont _font;
		private SpriteButton _clickButton;

		public WingsCountIcon(float wingsScale = COMMON_WINGS_SCALE, AppFont font = null, string iconText = "")
		{			
			if (font == null)
			{
				_font = AppFont.FONT_45;
			}
			else 
			{
				_font = font;
			}
			_wingsScale = wingsScale;
			
			_iconText = iconText;
			construct();
		}

		private DisplayContainer _graphicsContainer;
		
		void construct()
		{
			_graphicsContainer = new DisplayContainer();
			_graphicsContainer.parent = this;

			_leftWing = new Sprite(CommonBundle.wing);
			_leftWing.parent = _graphicsContainer;
			// The left wing is the same image mirrored, so the two wings are mirror images of each
			// other.
			_leftWing.flipHorizontal = true;
			_leftWing.scaleXY = _wingsScale;

			_rightWing = new Sprite(CommonBundle.wing);
			_rightWing.parent = _graphicsContainer;
			_rightWing.scaleXY = _wingsScale;

			_label = new TextLabel(_font);
			_label.parent = _graphicsContainer;
			_label.hAlignment = HAlign.CENTER;
			_label.vAlignment = VAlign.MIDDLE;
			_label.shadowColor = FontColor.BLUE_SHADOW;
			_label.shadowOffset = DisplayObject.V(3, 3);

			// The extra caption exists only when non-empty text was passed, which is why validate
			// checks it for null before placing it.
			if (_iconText != string.Empty)
			{
				_additionalLabel = new TextLabel(_font);
				_additionalLabel.parent = _graphicsContainer;
				_additionalLabel.hAlignment = HAlign.RIGHT;
				_additionalLabel.vAlignment = VAlign.MIDDLE;				
				_additionalLabel.shadowColor = FontColor.BLUE_SHADOW;
				_additionalLabel.shadowOffset = DisplayObject.V(3, 3);
				_additionalLabel.text = _iconText;
			}

			_clickButton = new SpriteButton(CommonBundle.pixel);
			_clickButton.parent = this;
			// A fully transparent one-pixel sprite that validate stretches over the graphics,
			// giving the whole icon a single hit area.
			_clickButton.alpha = 0;
			_clickButton.setClickHandler(onClick);
		}

		private TextLabel _additionalLabel;

		public event Action clickAction;

		void onClick()
		{
			EventUtil.dispatch(clickAction);
		}

		public RallaTo.Display.HAlign hAlignment
		{
			get { return _hAlignment; }
			set
			{
				_hAlignment = value;
				_label.hAlignment = _hAlignment;
				validate();
			}
		}

		public int count
		{
			set
			{
				_label.text = value.ToString();
				validate();
			}
		}

		void validate()
		{
			float labelWidth = _label.textWidth;

			_label.hAlignment = _hAlignment;

			// Positions are relative to this control's origin. For example, with a label 40 wide
			// and wings 30 wide, CENTER puts the left wing at x = -30 - 20 - 8 = -58 and the right
			// wing at 20 + 8 = 28, around a label centred on 0. RIGHT ends the right wing at 0 and
			// lays out the label and left wing leftward. LEFT starts the left wing at 0 and lays
			// out rightward.
			switch (_hAlignment)
			{
				case HAlign.CENTER:
					_leftWing.position = DisplayObject.V(-_leftWing.width - labelWidth * 0.5f - LEFT_OFFSET, 5);
					_rightWing.position = DisplayObject.V(labelWidth * 0.5f + RIGHT_OFFSET, 5);
					break;
				case HAlign.RIGHT:
					_rightWing.position = DisplayObject.V(-_rightWing.width, 5);
					_label.position = DisplayObject.V(-_rightWing.width - LEFT_OFFSET, 0);
					_leftWing.position = DisplayObject.V(-_leftWing.width - labelWidth - LEFT_OFFSET + _label.position.X, 5);
					break;
				case HAlign.LEFT:
					_leftWing.position = DisplayObject.V(0, 5);
					_label.position = DisplayObject.V(_leftWing.width + RIGHT_OFFSET, 0);
					_rightWing.position = DisplayObject.V(_label.position.X + labelWidth + RIGHT_OFFSET, 5);
					break;
			}

			if (_additionalLabel != null)
			{
				// The right-aligned caption is anchored at the left wing's x, 10 units higher.
				_additionalLabel.position = DisplayObject.V(_leftWing.position.X, _leftWing.position.Y - 10);
			}

			_clickButton.size = _graphicsContainer.getLocalBounds().sizeVector();
			_clickButton.position = _leftWing.position;
		}
	}
}
