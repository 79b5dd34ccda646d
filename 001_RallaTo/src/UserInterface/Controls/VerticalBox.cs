/*
 * Stacks visible children top to bottom, vGap apart, then sizes itself to their bounding box;
 * hidden children are skipped in both passes.
 */
using System;
using Microsoft.Xna.Framework;

namespace RallaTo.UserInterface.Controls
{
	/// <summary>
	/// Stacks its visible children top to bottom, vGap apart, and takes their size.
	/// </summary>
	public class VerticalBox : ControlBase
	{
		public int vGap;

		protected override void applyLayout()
		{
			float y = 0;
			foreach (var child in children)
			{
				if (!child.visible)
				{
					continue;
				}
				child.y = y;
				// Heights 20 and 30 with vGap 5 give y of 0 and 25.
				y += child.height + vGap;
			}
			// The size setter re-enters layout, whose _inLayout guard stops the recursion.
			size = measureSize();
		}

		protected override Vector2 measureSize()
		{
			float width = 0;
			float height = 0;
			foreach (var child in children)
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
