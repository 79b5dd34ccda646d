using Microsoft.Xna.Framework;
using RallaTo.UserInterface.Layouts;

namespace RallaTo.UserInterface.Controls
{
	/// <summary>
	/// A control whose children are placed by a layout; with autoSize its size follows them.
	/// </summary>
	public class ContainerBase : ControlBase
	{
		private readonly ILayout _layout;

		public bool autoSize;

		public ContainerBase(ILayout layout)
		{
			_layout = layout;
		}

		protected override void applyLayout()
		{
			_layout.apply(this);
			if (autoSize)
			{
				size = measureSize();
			}
		}

		protected override Vector2 measureSize()
		{
			return _layout.measureSize(this);
		}
	}
}
