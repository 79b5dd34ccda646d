using Microsoft.Xna.Framework;
using RallaTo.Motion.Properties;

namespace RallaTo.Engine.Data
{
	/// <summary>
	/// A point shared by reference: an entity, its body and its renderers hold the same Position,
	/// so moving one moves them all.
	/// </summary>
	public class Position
	{
		public static readonly VectorProperty<Position> VECTOR = new VectorProperty<Position>(it => it.vector, (it, value) => it.vector = value);

		public float x;
		public float y;

		public Position(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public Position(double x, double y) : this((float)x, (float)y)
		{
		}

		public Vector2 vector
		{
			get { return new Vector2(x, y); }
			set
			{
				x = value.X;
				y = value.Y;
			}
		}

		public Vector2 toVector()
		{
			return new Vector2(x, y);
		}

		public static Position fromVector(Vector2 vector)
		{
			return new Position(vector.X, vector.Y);
		}

		public static explicit operator Vector2(Position position)
		{
			return position.toVector();
		}
	}
}
