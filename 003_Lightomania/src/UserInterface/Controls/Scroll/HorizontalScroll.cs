/*
 * Lays the scroll list out along the x axis and keeps the position roller switched off.
 */
using RallaTo.Common.Utils;
using RallaTo.Display;
using Microsoft.Xna.Framework;
namespace Lightomania.UserInterface.Controls.Scroll
{
	internal class HorizontalScroll : ScrollContainer
	{
		public HorizontalScroll(int itemsDistance, Rectangle viewRect, Rectangle visibleRect) : base(itemsDistance, viewRect, visibleRect)
		{
			base.rollerActive = false;
		}
		protected override float getItemSize(DisplayObject item)
		{
			return (float)item.width;
		}
		protected override void setItemPos(DisplayObject item, float value)
		{
			item.x = value;
		}
		protected override float getItemPos(DisplayObject item)
		{
			return item.x;
		}
		protected override float appMousePos
		{
			get
			{
				// Divides by the root scale to turn the screen cursor position into the root's
				// unscaled coordinates.
				return Stage.input.cursorPosition.X / Stage.root.scaleX;
			}
		}
		protected override float viewPos
		{
			get
			{
				return (float)base.viewRect.X;
			}
		}
		protected override float viewSize
		{
			get
			{
				return (float)base.viewRect.Width;
			}
		}
		protected override float containerPos
		{
			get
			{
				return base.container.x;
			}
			set
			{
				base.container.x = value;
			}
		}
		protected override void updateItemsVisibility()
		{
			foreach (DisplayObject current in base.items)
			{
				// An item stays visible while its x lies within the visible rectangle widened by
				// the item's width on both sides. With X 0, Right 800 and width 150, that is from
				// -150 to 950.
				float value = base.container.x + current.x;
				current.visible = MathUtil.between(value, (float)base.visibleRect.X - current.width, (float)base.visibleRect.Right + current.width);
			}
		}
	}
}
