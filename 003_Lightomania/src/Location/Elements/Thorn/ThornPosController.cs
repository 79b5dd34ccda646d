/*
 * Keeps a thorn fixed to the physics body it is attached to. The controller becomes updatable on
 * initialize and copies the body's transform onto the thorn on every update.
 */
using Lightomania.Location.Abstracts;
using Lightomania.Physics;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Thorn
{
	internal class ThornPosController : LocController
	{
		private readonly PhysicsBody _body;
		private readonly ThornEntity _thorn;
		private readonly Vector2 _localPos;
		private readonly float _startAngle;

		public ThornPosController(PhysicsBody body, ThornEntity thorn, Vector2 localPos, float startAngle)
		{
			_body = body;
			_thorn = thorn;
			_localPos = localPos;
			_startAngle = startAngle;
		}

		protected override void onInitialize()
		{
			base.onInitialize();

			isUpdatable = true;
		}

		protected override void onUpdate()
		{
			base.onUpdate();

			// The offset is fixed in body space, so the thorn follows both the movement and the
			// rotation of the body.
			_thorn.position.vector = _body.toWorldPoint(_localPos);
			_thorn.rotation.angle = _body.rotation.angle + _startAngle;
		}
	}
}
