/*
 * Lays the scroll list out along the y axis, reading the cursor's Y divided by the root's vertical
 * scale. It keeps the base class's item visibility test and its active roller.
 */
using RallaTo.Common.Utils;
using RallaTo.Display;
using Microsoft.Xna.Framework;
namespace Lightomania.UserInterface.Controls.Scroll
{
	internal class VerticalScroll : ScrollContainer
	{
		public VerticalScroll(int itemsDistance, Rectangle viewRect, Rectangle visibleRect) : base(itemsDistance, viewRect, visibleRect)
		{
		}
		protected override float getItemSize(DisplayObject item)
		{
			return (float)item.height;
		}
		protected override float getItemPos(DisplayObject item)
		{
			return item.y;
		}
		protected override void setItemPos(DisplayObject item, float value)
		{
			item.y = value;
		}
		protected override float appMousePos
		{
			get
			{
				return Stage.input.cursorPosition.Y / Stage.root.scaleY;
			}
		}
		protected override float viewPos
		{
			get
			{
				return (float)base.viewRect.Y;
			}
		}
		protected override float viewSize
		{
			get
			{
				return (float)base.viewRect.Height;
			}
		}
		protected override float containerPos
		{
			get
			{
				return base.container.y;
			}
			set
			{
				base.container.y = value;
			}
		}
	}
}
