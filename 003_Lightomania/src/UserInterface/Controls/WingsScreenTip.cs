/*
 * A full-width tip banner whose height follows the wrapped text. The label width is set before
 * textHeight is read, the height becomes textHeight + 60, and the background overhangs by 45 on
 * the left and right and 20 on the top and bottom.
 */
using RallaTo.Display;
using RallaTo.UserInterface.Controls;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Microsoft.Xna.Framework;

namespace Lightomania.UserInterface.Controls
{
	class WingsScreenTip : AppControl
	{
		public WingsScreenTip(string text)
		{
			size = DisplayObject.V(app.size.X, 100);

			var bg = new Slice9Panel(CommonBundle.black_panel_bg);
			bg.parent = this;

			var label = new TextField(this, AppFont.FONT_35);
			label.text = text;
			label.size = new Vector2(size.X - 60, 0);
			size = DisplayObject.V(AppControl.app.size.X, label.textHeight + 60);

			bg.size = DisplayObject.V(size.X + 90, size.Y + 40);
			bg.position = DisplayObject.V(-45, -20);

			label.color = FontColor.WHITE;
			label.position = DisplayObject.V((size.X - label.size.X) * 0.5f, 30);
			label.hAlignment = HAlign.CENTER;
		}
	}
}
