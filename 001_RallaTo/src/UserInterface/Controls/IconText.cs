/*
 * Control made from a movie clip holding a text field and an icon. The constructor sorts the
 * children into the two, and the content size comes from the text field's right end and the lower
 * bottom of the two. Layout pins the text's right edge to the control's width.
 */
using System;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Resources;


namespace RallaTo.UserInterface.Controls 
{
	public class IconText : ControlBase 
	{
		private readonly TextBase _textField;
		private readonly DisplayObject _icon;


		public IconText(DisplayContainer parent, MovieClipResource resource) : this(resource)
		{
			this.parent = parent;
		}


		public IconText(MovieClipResource resource) : base(resource) 
		{
			// With several candidates, the last TextBase child becomes the text field and the last
			// other child becomes the icon.
			foreach (DisplayObject child in this) 
			{
				if (child is TextBase) 
				{
					_textField = child as TextBase;
				} 
				else 
				{
					_icon = child;
				}
			}
			size = getContentSize();
		}


		protected override void applyLayout()
		{
			// Keeps the text right-aligned to the control's current width.
			_textField.right = width;
		}

		protected override Microsoft.Xna.Framework.Vector2 measureSize()
		{
			return getContentSize();
		}


		private Microsoft.Xna.Framework.Vector2 getContentSize()
		{
			// Width runs from the origin to the end of the text, e.g. x 40 plus textWidth 60 gives
			// 100.
			float textWidth = _textField.x + _textField.textWidth;
			float contentHeight = Math.Max(_textField.bottom, _icon.bottom);
			return new Microsoft.Xna.Framework.Vector2(textWidth, contentHeight);
		}
		

		public string text 
		{
			get 
			{
				return _textField.text;
			}
			set
			{
				_textField.text = value;
			}
		}
		

		public TextBase textField 
		{
			get 
			{
				return _textField;
			}
		}
		

		public DisplayObject icon
		{
			get
			{
				return _icon;
			}
		}
	}
}
