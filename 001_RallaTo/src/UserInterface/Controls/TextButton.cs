using Microsoft.Xna.Framework;
using RallaTo.Display;
using RallaTo.Engine.Resources;

namespace RallaTo.UserInterface.Controls
{
	/// <summary>
	/// A button made of a clip with a text child between an up and a down picture: the first
	/// other child is shown when released, the last when pressed. Setting size stretches both
	/// pictures and centres the text.
	/// </summary>
	public class TextButton : ButtonBase
	{
		private TextBase _textField;
		private DisplayObject _upState;
		private DisplayObject _downState;

		public TextButton(MovieClipResource resource) : base(resource)
		{
			foreach (var child in children)
			{
				if (child is TextBase)
				{
					_textField = (TextBase)child;
				}
				else
				{
					_upState = _upState ?? child;
					_downState = child;
				}
			}
			setReleasedState();
		}

		public TextBase textField
		{
			get { return _textField; }
		}

		public string text
		{
			get { return _textField.text; }
			set { _textField.text = value; }
		}

		protected override void setPressedState()
		{
			showState(_downState, _upState);
		}

		protected override void setReleasedState()
		{
			showState(_upState, _downState);
		}

		private static void showState(DisplayObject shown, DisplayObject hidden)
		{
			if (hidden != null && hidden != shown)
			{
				hidden.visible = false;
			}
			if (shown != null)
			{
				shown.visible = true;
			}
		}

		protected override void applyLayout()
		{
			if (_upState != null)
			{
				_upState.size = size;
			}
			if (_downState != null)
			{
				_downState.size = size;
			}
			if (_textField != null)
			{
				_textField.position = (size - _textField.size) * 0.5f;
			}
		}
	}
}
