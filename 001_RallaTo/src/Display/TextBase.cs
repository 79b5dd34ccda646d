using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RallaTo.Display.Utils;

namespace RallaTo.Display
{
	/// <summary>
	/// Text drawn with a DisplayFont's SpriteFont at font.scale * fontScale, aligned by
	/// hAlignment and vAlignment inside a box (size); without one the text aligns on its position.
	/// The drawn colour is color * textColor; a shadow with a visible shadowColor is drawn first,
	/// moved by shadowOffset. Characters the font lacks are left out.
	/// </summary>
	public abstract class TextBase : DisplayObject
	{
		private readonly DisplayFont _font;
		private string _text = "";
		private Vector2? _boxSize;
		private List<string> _lines;
		private string _linesText;
		private float _linesWidth;
		private SpriteFont _linesFont;
		public HAlign hAlignment = HAlign.LEFT;
		public VAlign vAlignment = VAlign.TOP;
		public Color textColor = Color.White;
		public Color shadowColor = Color.Transparent;
		public Vector2 shadowOffset;
		public float fontScale = 1f;

		/// <summary>
		/// Only one font family exists here, so every label draws with its own font either way.
		/// </summary>
		public bool ignoreCustomFont;

		protected TextBase(DisplayFont font)
		{
			_font = font;
		}

		public DisplayFont font
		{
			get { return _font; }
		}

		public string text
		{
			get { return _text; }
			set { _text = value ?? ""; }
		}

		/// <summary>
		/// Whether lines longer than the box width break at spaces.
		/// </summary>
		protected abstract bool wordWrap { get; }

		private float drawScale
		{
			get { return _font.scale * fontScale; }
		}

		/// <summary>
		/// The box; setting it sets the box, not the scale.
		/// </summary>
		public override Vector2 size
		{
			get { return (_boxSize ?? textSize) * scale; }
			set { _boxSize = value / scale; }
		}

		public override Rectangle internalBounds
		{
			get
			{
				var box = _boxSize ?? textSize;
				var origin = boxOrigin(box);
				return new Rectangle((int)Math.Floor(origin.X), (int)Math.Floor(origin.Y), (int)Math.Ceiling(box.X), (int)Math.Ceiling(box.Y));
			}
		}

		/// <summary>
		/// The top left of box: a label without a size is its own box, moved so that its position
		/// is the point it aligns on (half the text left and up for CENTER and MIDDLE, all of it
		/// for RIGHT and BOTTOM).
		/// </summary>
		private Vector2 boxOrigin(Vector2 box)
		{
			if (_boxSize != null)
				return Vector2.Zero;
			float kx = hAlignment == HAlign.LEFT ? 0 : hAlignment == HAlign.CENTER ? 0.5f : 1;
			float ky = vAlignment == VAlign.TOP ? 0 : vAlignment == VAlign.MIDDLE ? 0.5f : 1;
			return new Vector2(-box.X * kx, -box.Y * ky);
		}

		/// <summary>
		/// Moves the text so that its right edge is at value.
		/// </summary>
		public float right
		{
			set { x = value - width; }
		}

		public Vector2 textSize
		{
			get
			{
				var spriteFont = _font.spriteFont;
				float width = 0;
				var lines = getLines();
				foreach (var line in lines)
					width = Math.Max(width, spriteFont.MeasureString(line).X);
				return new Vector2(width, lines.Count * spriteFont.LineSpacing) * drawScale;
			}
		}

		public float textWidth
		{
			get { return textSize.X; }
		}

		public float textHeight
		{
			get { return textSize.Y; }
		}

		/// <summary>
		/// The text split into the lines it is drawn in.
		/// </summary>
		private List<string> getLines()
		{
			var spriteFont = _font.spriteFont;
			float maxWidth = _boxSize != null && wordWrap ? _boxSize.Value.X / drawScale : float.MaxValue;
			if (_lines != null && (object)_linesText == _text && _linesWidth == maxWidth && _linesFont == spriteFont)
				return _lines;
			var clean = new StringBuilder(_text.Length);
			foreach (char c in _text)
			{
				if (c == '\n' || spriteFont.Characters.Contains(c))
					clean.Append(c);
				else if (c == '\u00A0' && spriteFont.Characters.Contains(' '))
					clean.Append(' ');
				else if (spriteFont.DefaultCharacter != null && c != '\r')
					clean.Append(c);
			}
			var lines = new List<string>();
			foreach (var paragraph in clean.ToString().Split('\n'))
			{
				var line = "";
				foreach (var word in paragraph.Split(' '))
				{
					var candidate = line.Length == 0 ? word : line + " " + word;
					if (line.Length > 0 && spriteFont.MeasureString(candidate).X > maxWidth)
					{
						lines.Add(line);
						line = word;
					}
					else
					{
						line = candidate;
					}
				}
				lines.Add(line);
			}
			while (lines.Count > 1 && lines[lines.Count - 1].Length == 0)
				lines.RemoveAt(lines.Count - 1);
			_lines = lines;
			_linesText = _text;
			_linesWidth = maxWidth;
			_linesFont = spriteFont;
			return lines;
		}

		public override void draw()
		{
			if (_text.Length == 0)
				return;
			var spriteFont = _font.spriteFont;
			var lines = getLines();
			float s = drawScale;
			var box = _boxSize ?? textSize;
			var origin = boxOrigin(box);
			float blockHeight = lines.Count * spriteFont.LineSpacing * s;
			float top = vAlignment == VAlign.TOP ? 0 : vAlignment == VAlign.MIDDLE ? (box.Y - blockHeight) / 2 : box.Y - blockHeight;
			var baseColor = ColorUtil.multiply(compositeColor, color);
			var tint = ColorUtil.multiply(baseColor, textColor);
			var shadow = ColorUtil.multiply(baseColor, shadowColor);
			for (int i = 0; i < lines.Count; i++)
			{
				float lineWidth = spriteFont.MeasureString(lines[i]).X * s;
				float left = hAlignment == HAlign.LEFT ? 0 : hAlignment == HAlign.CENTER ? (box.X - lineWidth) / 2 : box.X - lineWidth;
				var local = origin + new Vector2(left, top + i * spriteFont.LineSpacing * s);
				if (shadow.A > 0)
					drawLine(spriteFont, lines[i], local + shadowOffset, s, shadow);
				drawLine(spriteFont, lines[i], local, s, tint);
			}
		}

		private void drawLine(SpriteFont spriteFont, string line, Vector2 local, float s, Color color)
		{
			Stage.drawBatch.spriteBatch.DrawString(spriteFont, line, Vector2.Transform(local, compositeMatrix), color, compositeRotation,
				Vector2.Zero, compositeScale * s, SpriteEffects.None, 0f);
		}
	}
}
