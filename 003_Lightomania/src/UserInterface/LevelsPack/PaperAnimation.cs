/*
 * Builds a "paper" card for a pack and animates it dropping onto the screen. The constructor
 * stacks a shadow, the paper, an optional wings-cost badge and the pack icon inside a container
 * that is left detached. showAnimation attaches that container and tweens it from large,
 * transparent and upside down to its resting state.
 */
using System;
using RallaTo.Display;
using RallaTo.Engine.Resources;
using RallaTo.Motion;
using Lightomania.Bundles;
using Lightomania.Data;
using RallaTo.UserInterface.Controls;
using Lightomania.UserInterface.Controls;
using Lightomania.Abstracts;
using Lightomania.Location;
using Lightomania.UserInterface.Buttons;
using Microsoft.Xna.Framework;

namespace Lightomania.UserInterface.LevelsPack
{
	class PaperAnimation : DisplayContainer
	{
		private readonly PackData _packData;
		
		private DisplayContainer _paperContainer;
		
		public PaperAnimation(PackData packData)
		{
			_packData = packData;
			_paperContainer = new DisplayContainer();

			Sprite paperShadow = new Sprite(PackIconsBundle.paper_pack);
			paperShadow.color = new Color(0,0,0);
			paperShadow.alpha = 0.2f;
			// The shadow is a black, 20% opaque copy of the paper, offset 10 units down and right,
			// and added first so it sits beneath.
			paperShadow.position = V(10, 10);
			paperShadow.parent = _paperContainer;
			
			Sprite paper = new Sprite(PackIconsBundle.paper_pack);
			paper.parent = _paperContainer;
			
			PaperWingsCountIcon wingsCountIcon;
			// Coming-soon packs get no wings-cost badge.
			if (!packData.comingSoon)
			{
				wingsCountIcon = new PaperWingsCountIcon();
				wingsCountIcon.count = _packData.wingsCost;
				wingsCountIcon.parent = _paperContainer;
				wingsCountIcon.position = V(0, -paper.height * 0.5f + 10);
			}
			
			Sprite packIcon = new Sprite(packData.paperIcon);
			packIcon.parent = _paperContainer;
			packIcon.scaleXY = 0.7f;
		}


		public void showAnimation()
		{
			SoundHelper.playUi(SoundRes.paper_on_locked_pack);
			_paperContainer.parent = this;
			// Each call first resets the start values: alpha 0, scale 3, rotation pi. Over 500 ms
			// the card fades in, shrinks to scale 1 and turns to a slight 0.2 radian tilt.
			_paperContainer.alpha = 0f;
			_paperContainer.scaleXY = 3;
			_paperContainer.rotation = (float)Math.PI;
			_paperContainer.tweenSelf(500)
						   .add(ALPHA,1)
						   .add(ROTATION, 0.2f)
						   .add(SCALE_XY, 1);
			
		}
	}
}
