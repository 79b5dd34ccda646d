/*
 * Draws a fixed L-shaped area in translucent black (alpha 155) as one 14-vertex triangle strip at
 * absolute screen coordinates, without using the shape's position or the stage scale.
 */
using RallaTo.Display;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Lightomania.Display
{
	class TestShape : ShapeBase
	{
		private Color _color = new Color(0, 0, 0, 155);

		public TestShape()
		{
		}


		public override void draw()
		{
			// Vertices 0 to 7 fill a column at x 100 to 200 from y 100 to 400; vertices 8 to 13
			// fill a second column at x 200 to 300 from y 400 back up to 200.
			var vertices = new VertexPositionColor[14];

			vertices[0].Color = _color;
			vertices[0].Position = new Vector3(100, 100, 0);

			vertices[1].Color = _color;
			vertices[1].Position = new Vector3(200, 100, 0);


			vertices[2].Color = _color;
			vertices[2].Position = new Vector3(100, 200, 0);

			vertices[3].Color = _color;
			vertices[3].Position = new Vector3(200, 200, 0);
			
			vertices[4].Color = _color;
			vertices[4].Position = new Vector3(100, 300, 0);

			vertices[5].Color = _color;
			vertices[5].Position = new Vector3(200, 300, 0);


			vertices[6].Color = _color;
			vertices[6].Position = new Vector3(100, 400, 0);

			vertices[7].Color = _color;
			vertices[7].Position = new Vector3(200, 400, 0);
			


			// Repeats vertex 7, so triangles (6,7,8) and (7,8,9) have zero area and join the two
			// columns without a visible seam.
			vertices[8].Color = _color;
			vertices[8].Position = new Vector3(200, 400, 0);

			vertices[9].Color = _color;
			vertices[9].Position = new Vector3(300, 400, 0);
			
			vertices[10].Color = _color;
			vertices[10].Position = new Vector3(200, 300, 0);

			vertices[11].Color = _color;
			vertices[11].Position = new Vector3(300, 300, 0);

			
			
			vertices[12].Color = _color;
			vertices[12].Position = new Vector3(200, 200, 0);

			vertices[13].Color = _color;
			vertices[13].Position = new Vector3(300, 200, 0);


			Stage.graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleStrip, vertices, 0, vertices.Length - 2);
		}
	}
}
