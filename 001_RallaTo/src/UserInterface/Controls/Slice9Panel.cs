using System;
using Microsoft.Xna.Framework;
using RallaTo.Display;
using RallaTo.Engine.Resources;

namespace RallaTo.UserInterface.Controls
{
	/// <summary>
	/// Draws a sprite frame cut in three by three equal pieces, stretched to size: the corners
	/// keep their size, the edges stretch along their side and the middle both ways. Children are
	/// drawn over it. The size starts as the frame's.
	/// </summary>
	public class Slice9Panel : ControlBase
	{
		private readonly SpriteResource _resource;
		private readonly int _columns;
		private readonly int _rows;

		public Slice9Panel(SpriteResource resource) : this(resource, 3, 3)
		{
		}

		protected Slice9Panel(SpriteResource resource, int columns, int rows)
		{
			_resource = resource;
			_columns = columns;
			_rows = rows;
			size = new Vector2(length(0, _columns, 0, 0, true), length(0, _rows, 0, 0, false));
		}

		protected SpriteResource resource
		{
			get { return _resource; }
		}

		/// <summary>
		/// The frame a piece of the given column is cut from.
		/// </summary>
		protected virtual SheetFrame getFrame(int column)
		{
			return _resource.frames[0];
		}

		/// <summary>
		/// The source rectangle of a piece, in texture pixels: the frame cut in equal parts.
		/// </summary>
		protected virtual Rectangle getPiece(int column, int row)
		{
			var bounds = getFrame(column).textureBounds;
			int w = bounds.Width / _columns;
			int h = bounds.Height / _rows;
			return new Rectangle(bounds.X + column * w, bounds.Y + row * h, w, h);
		}

		/// <summary>
		/// The unstretched length of pieces from..to-1 along a row (horizontal) or a column.
		/// </summary>
		private float length(int from, int to, int column, int row, bool horizontal)
		{
			float result = 0;
			for (int i = from; i < to; i++)
			{
				var piece = horizontal ? getPiece(i, row) : getPiece(column, i);
				result += (horizontal ? piece.Width : piece.Height) * getFrame(horizontal ? i : column).textureScale;
			}
			return result;
		}

		/// <summary>
		/// Stretched length of piece index out of count: one piece takes the whole length, the
		/// ends keep theirs (shrinking together when there is no room) and the middle takes the
		/// rest.
		/// </summary>
		private static float stretch(int index, int count, float piece, float ends, float total)
		{
			if (count == 1)
			{
				return total;
			}
			if (index == 0 || index == count - 1)
			{
				return ends > total ? piece * total / ends : piece;
			}
			return Math.Max(0, total - ends);
		}

		public override void draw()
		{
			var total = size;
			var local = localMatrix;
			float y = 0;
			for (int row = 0; row < _rows; row++)
			{
				float x = 0;
				float height = 0;
				for (int column = 0; column < _columns; column++)
				{
					var frame = getFrame(column);
					var piece = getPiece(column, row);
					var pieceSize = new Vector2(piece.Width, piece.Height) * frame.textureScale;
					float width = stretch(column, _columns, pieceSize.X, length(0, _columns, 0, row, true) - length(1, _columns - 1, 0, row, true), total.X);
					height = stretch(row, _rows, pieceSize.Y, length(0, _rows, column, 0, false) - length(1, _rows - 1, column, 0, false), total.Y);
					if (width > 0 && height > 0 && pieceSize.X > 0 && pieceSize.Y > 0)
					{
						var pieceScale = new Vector2(width / pieceSize.X, height / pieceSize.Y);
						draw(frame.texture, frame.textureScale, piece, Vector2.Transform(new Vector2(x, y), local), rotation,
							scale * pieceScale, Vector2.Zero, compositeColor, TextureFlip.NONE);
					}
					x += width;
				}
				y += height;
			}
		}
	}
}
