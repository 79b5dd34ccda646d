/*
 * Shows a character being pulled: a body movie clip whose frame follows the pull distance, plus a
 * tongue. The whole container is rotated to the controller's angle on each update.
 */
using RallaTo.Display;
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;

using Lightomania.Bundles;
using Lightomania.Location.Data;
using Lightomania.Location.Elements.Char.Components;

using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Char.Renderers {

	internal class CharTouchedRenderer : DisplayContainerRenderer {
		private const float MAX_LENGTH = 150f;

		private TrajectoryController _controller;
		private MovieClip _body;
		private CharTongue _tongue;

		public CharTouchedRenderer(TrajectoryController controller) {
			_controller = controller;
			_body = new MovieClip();
			_tongue = new CharTongue(
				LocBundle.char_tongue_el1, LocBundle.char_tongue_el2);
		}

		protected override void onInitialize() {
			_body.resource = (MovieClipResource)CharAnims.char_an_pull.anims[_controller.character.typeNum];
			_body.currentFrame = 1;
			container.addChild(_body);
			container.addChild(_tongue);

			// Runs one update at once, so frame, tongue and rotation are set before the first
			// engine update.
			onUpdate();
		}

		protected override void onUpdate() {
			float length = _controller.distance > MAX_LENGTH ? MAX_LENGTH : _controller.distance;
			_tongue.length = length < 70 ? length : 70;
			// Maps the distance, capped at 150, onto frames. With 31 frames each frame covers 5
			// units, so a distance of 100 gives frame 20 and moves the tongue to y 22.
			int frame = (int)(length / (MAX_LENGTH / (_body.totalFrames - 1)));
			_body.currentFrame = frame;
			rotation = _controller.rotation;
			_tongue.position = new Vector2(4, (float)(12 + frame * .5));
			base.onUpdate();
		}
	}
}
