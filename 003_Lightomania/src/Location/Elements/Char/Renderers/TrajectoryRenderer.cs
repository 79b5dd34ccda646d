/*
 * Draws the aim path and, while the controller reports a rebound, a second path and a small circle
 * marking where that path starts. Both paths fade from fully transparent white to alpha 200 and
 * are built from the controller's path objects. Each update sets only the visibility of the
 * rebound shapes and the circle's position.
 */
using RallaTo.Engine.Renderers;

using Lightomania.Display;
using Lightomania.Location.Elements.Char.Components;

using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Char.Renderers {

	internal class TrajectoryRenderer : DisplayContainerRenderer {
		private TrajectoryController _controller;

		private TrajectoryPathShape _trajectoryShape;
		private PathGradientLineShape _reboundTrajectoryShape;
		private CircleShape _shoulderShape;

		public TrajectoryRenderer(TrajectoryController controller) {
			_controller = controller;

			Color color = new Color(255, 255, 255, 255);
			_trajectoryShape = new TrajectoryPathShape(
				_controller.trajectoryPath,
				new Color(color.R, color.G, color.B, (byte)0), new Color(color.R, color.G, color.B, (byte)200)
				, 10, 3, 3
			);
			_reboundTrajectoryShape = new PathGradientLineShape(
				_controller.reboundTrajectoryPath,
				new Color(color.R, color.G, color.B, (byte)0), new Color(color.R, color.G, color.B, (byte)200),
				10, 3, 3
			);

			_shoulderShape = new CircleShape(10, new Color(color.R, color.G, color.B, (byte)255), 2, 10);
		}

		protected override void onInitialize() {
			container.addChild(_trajectoryShape);
			container.addChild(_reboundTrajectoryShape);
			container.addChild(_shoulderShape);
		}

		protected override void onUpdate() {
			_shoulderShape.visible = _controller.isRebound;
			_reboundTrajectoryShape.visible = _controller.isRebound;
			if (_controller.isRebound) {
				// The circle sits at the rebound path's first point. That point is read only
				// during a rebound, so the path must then hold at least one point.
				_shoulderShape.position = _controller.reboundTrajectoryPath[0];
			}
			base.onUpdate();
		}
	}
}
