namespace RallaTo.Display
{
	/// <summary>
	/// Text whose lines break only at line breaks.
	/// </summary>
	public class TextLabel : TextBase
	{
		private const string DEFAULT_FONT_FAMILY = "default";

		public TextLabel(DisplayFont font) : base(font)
		{
		}

		public TextLabel(DisplayContainer parent, DisplayFont font) : base(font)
		{
			this.parent = parent;
		}

		public TextLabel(DisplayFont font, DisplayContainer parent) : this(parent, font)
		{
		}

		/// <summary>
		/// A label in the default font at fontSize pixels.
		/// </summary>
		public TextLabel(DisplayContainer parent, float fontSize) : this(parent, new DisplayFont(DEFAULT_FONT_FAMILY, fontSize))
		{
		}

		public TextLabel(string fontFamily, float fontSize) : base(new DisplayFont(fontFamily, fontSize))
		{
		}

		protected override bool wordWrap
		{
			get { return false; }
		}
	}
}
