/*
 * A straight segment between two fixed endpoints, whose length is their Euclidean distance,
 * computed on each read.
 */
using Microsoft.Xna.Framework;

namespace RallaTo.Engine.Geom
{
	public struct Segment
	{
		public readonly Vector2 begin;
		public readonly Vector2 end;

		public Segment(Vector2 begin, Vector2 end)
		{
			this.begin = begin;
			this.end = end;
		}

		public float length
		{
			get { return Vector2.Distance(begin, end); }
		}
	}
}
