namespace RallaTo.Display
{
	/// <summary>
	/// Text that breaks its lines at spaces to fit the width of its box.
	/// </summary>
	public class TextField : TextBase
	{
		public TextField(DisplayFont font) : base(font)
		{
		}

		public TextField(DisplayContainer parent, DisplayFont font) : base(font)
		{
			this.parent = parent;
		}

		public TextField(string fontFamily, float fontSize) : base(new DisplayFont(fontFamily, fontSize))
		{
		}

		protected override bool wordWrap
		{
			get { return true; }
		}
	}
}
