/*
 * Draws a dotted rectangle outline from repeated copies of frame 0 of a sprite. draw works out the
 * four corners, shifted by a correction from the frame size and anchor. It puts a dot at each used
 * corner, pulled inward by edgeSmooth, and lets drawLine space dots along each edge. A zero width
 * or height reduces the outline to a single edge.
 */
using System;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Resources;
using Microsoft.Xna.Framework;


namespace RallaTo.UserInterface.Controls
{
	
	public class DottedLine : DisplayObject
	{

		private readonly SpriteResource _resource;
		private readonly Rectangle _drawRect;
		private readonly int _interval;
		public int edgeSmooth;


		public DottedLine(SpriteResource resource, int width, int height, int interval) 
		{
			_resource = resource;
			_drawRect = new Rectangle(0, 0, width, height);
			_interval = interval;
		}


		public override void draw()
		{
			Vector2 frameCenter = GeomUtil.toVector(_resource.frames[0].textureAnchor) * _resource.frames[0].textureScale;
			Vector2 frameSize = new Vector2(_resource.frames[0].width, _resource.frames[0].width);
			Vector2 correction = 0.5f * (frameSize + frameCenter);
			Vector2 leftTopPoint = new Vector2(_drawRect.X, _drawRect.Y) - correction;
			Vector2 rightTopPoint = new Vector2(_drawRect.Right, _drawRect.Y) - correction;
			Vector2 rightBottomPoint = new Vector2(_drawRect.Right, _drawRect.Bottom) - correction;
			Vector2 leftBottomPoint = new Vector2(_drawRect.X, _drawRect.Bottom) - correction;

			// The corner inset scales with the object's scale.
			float edgeSmoothness = edgeSmooth * scaleXY;

			this.drawDot(leftTopPoint + new Vector2(edgeSmoothness, edgeSmoothness));

			// With zero width, only the left edge and its corners are drawn; with zero height,
			// only the top edge.
			if (_drawRect.Width > 0)
			{
				this.drawLine(leftTopPoint, rightTopPoint);
				this.drawDot(rightTopPoint + new Vector2(-edgeSmoothness, edgeSmoothness));
			}

			if (_drawRect.Height > 0)
			{
				this.drawLine(leftTopPoint, leftBottomPoint);
				this.drawDot(leftBottomPoint + new Vector2(edgeSmoothness, -edgeSmoothness));
			}

			// The right and bottom edges and the last corner need both dimensions positive.
			if (_drawRect.Width > 0 && _drawRect.Height > 0)
			{
				this.drawLine(rightTopPoint, rightBottomPoint);
				this.drawLine(leftBottomPoint, rightBottomPoint);
				this.drawDot(rightBottomPoint + new Vector2(-edgeSmoothness, -edgeSmoothness));
			}
		}


		private void drawLine(Vector2 startPoint, Vector2 finishPoint)
		{
			int len = (int)Math.Sqrt(Math.Pow(startPoint.X - finishPoint.X, 2) + Math.Pow(startPoint.Y - finishPoint.Y, 2));
			// True when both points share Y, i.e. a horizontal edge; otherwise dots are stepped
			// along Y from the start X, so edges are taken as axis-aligned.
			bool xIsEqual = startPoint.Y == finishPoint.Y;
			if (len <= 0)
			{
				return;
			}
			// For example, len 100 with interval 10 at scaleXY 1 gives 10 steps of 10, with dots
			// at 10 through 90; the endpoints are left to the corner dots. An edge shorter than
			// one interval gives 0 steps and no dots.
			double stepsCount = Math.Floor(len / (_interval * scaleXY));
			float step = (float)(len / stepsCount);
			for (int i = 1; i < stepsCount; i++)
			{
				Vector2 dotPosition = !xIsEqual ? new Vector2(startPoint.X, startPoint.Y + i * step) : new Vector2(startPoint.X + i * step, startPoint.Y);
				this.drawDot(dotPosition.roundToInt());
			}
		}


		private void drawDot(Vector2 position)
		{
			SheetFrame textureFrame = _resource.frames[0];
			// The object's anchor is combined with the frame's texture anchor; the tint multiplies
			// the composite colour with the object's colour.
			Vector2 anchorWithOffset = new Vector2(anchor.X + textureFrame.textureAnchor.X, anchor.Y + textureFrame.textureAnchor.Y);
			Color color = ColorUtil.multiply(compositeColor, this.color);
			base.draw(textureFrame.texture, textureFrame.textureScale, textureFrame.textureBounds, position + this.position, rotation, scale, anchorWithOffset, color, TextureFlip.NONE);
		}


		public SpriteResource resource
		{
			get
			{
				return _resource;
			}
		}
	}

}
