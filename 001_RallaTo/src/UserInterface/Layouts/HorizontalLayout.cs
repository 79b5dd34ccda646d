/*
 * Places visible children left to right with no gap, and measures from the origin to the farthest
 * visible child edge; ContainerBase calls apply, then measureSize when autoSize is set.
 */
using System;
using Microsoft.Xna.Framework;
using RallaTo.UserInterface.Controls;

namespace RallaTo.UserInterface.Layouts
{
	/// <summary>
	/// Places the visible children side by side from the left, in child order.
	/// </summary>
	public class HorizontalLayout : ILayout
	{
		public void apply(ControlBase container)
		{
			float x = 0;
			foreach (var child in container.children)
			{
				if (!child.visible)
				{
					continue;
				}
				child.x = x;
				// Widths 40 and 60 place children at 0 and 40.
				x += child.width;
			}
		}

		public Vector2 measureSize(ControlBase container)
		{
			float width = 0;
			float height = 0;
			foreach (var child in container.children)
			{
				if (!child.visible)
				{
					continue;
				}
				width = Math.Max(width, child.x + child.width);
				height = Math.Max(height, child.y + child.height);
			}
			return new Vector2(width, height);
		}
	}
}
