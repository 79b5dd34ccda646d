/*
 * A debug level picker: one panel per pack, stacked in a vertically scrolling list that fills the
 * screen. Each panel has a grid of numbered buttons that start the chosen level with a quick
 * transition. Packs marked comingSoon are left out.
 */
using Microsoft.Xna.Framework;

using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Projects.Debug;
using RallaTo.UserInterface.Controls;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.Location;
using Lightomania.Utils;

namespace Lightomania.UserInterface.Debug
{
	class LevelMapDebugScreen : AppScreen
	{
		public LevelMapDebugScreen()
		{
			music = SoundRes.MENU_MUSIC_LIST;
			fillColor = Color.Black;
		}
		protected override void onAdd()
		{
			createPackPanels();
		}

		private void createPackPanels()
		{
			var vb = new VerticalBox();
			vb.vGap = 15;

			// Walking the pack numbers downward puts the highest-numbered pack at the top of the
			// list.
			for (int i = PackList.packList.Count - 1; i >= 0; i--)
			{
				if (PackList.getPackByNum(i).comingSoon)
				{
					continue;
				}
				var panel = new PackPanel(i);
				panel.parent = vb;
			}
			// The box is validated before it is handed to the scroll container, so its laid-out
			// size is already in place.
			vb.validateControl();

			var sc = new ScrollContainer();
			sc.width = width;
			sc.height = height;
			sc.content = vb;
			sc.lockHorizontal = true;
			sc.vScrollBar = new Slice3VPanel(CommonBundle.scroll_roller);
			sc.parent = this;
		}
	}

	internal class PackPanel : DisplayContainer
	{
		private const int BUTTON_ROWS = 4;
		private const int BUTTON_COLS = 7;
		private const int BUTTON_SIZE = 62;
		private readonly int _packNum;

		public PackPanel(int packNum)
		{
			_packNum = packNum;
			construct();
		}
		private void construct()
		{
			var panel = new Slice9Panel(CommonBundle.black_panel_bg);
			panel.parent = this;

			var container = new DisplayContainer(this);

			var data = PackList.getPackByNum(_packNum);

			var titleTf = new TextField(AppFont.FONT_30);
			 titleTf.hAlignment = HAlign.LEFT;
			titleTf.text = "Pack: " + _packNum + " " + data.title;
			titleTf.parent = container;

			var buttonContainer = new DisplayContainer(container);

			int lvlNum = 1;
			int row = 0;
			// Fills rows of seven, left to right, numbering levels from 1. The inner check amounts
			// to lvlNum > levelsCount. With 30 levels this gives four full rows (28 levels) and a
			// fifth row holding 29 and 30.
			while (lvlNum <= data.levelsCount)
			{
				for (var col = 0; col < BUTTON_COLS; col++)
				{
					if (lvlNum + 1 > data.levelsCount + 1)
					{
						break;
					}
					var btn = createButton(_packNum, lvlNum++);
					btn.position = new Vector2((BUTTON_SIZE + 4) * col, (BUTTON_SIZE + 4) * row);

					buttonContainer.addChild(btn);
				}
				row++;
			}

			const int PANEL_PAD = 26;
			buttonContainer.position = DisplayObject.V(0, titleTf.textHeight + 5);
			// Scales the grid uniformly so it spans the app width less 26 of padding on each side.
			// The panel height then follows the scaled content plus that padding.
			buttonContainer.scaleX =
				(Application.instance.size.X - (2 * PANEL_PAD)) / buttonContainer.width;
			buttonContainer.scaleY = buttonContainer.scaleX;

			var panelWidth = Application.instance.size.X;
			container.position = DisplayObject.V(PANEL_PAD, PANEL_PAD);
			panel.size = DisplayObject.V(panelWidth, container.internalBounds.Height + 2 * PANEL_PAD);
			panel.validateControl();
		}
		private DebugButton createButton(int packNum, int levelNum, string caption = null)
		{
			caption = caption ?? levelNum.ToString();
			// The lambda captures this method's parameters, not the loop counter, so each button
			// keeps its own level number.
			var btn = new DebugButton(caption, ()=>
				Navigation.playLevel(packNum, levelNum, Navigation.Transitions.QUICK));
			btn.backgroundColor = Stage.fillColor;
			btn.size = new Vector2(BUTTON_SIZE);
			return btn;
		}
	}
}
