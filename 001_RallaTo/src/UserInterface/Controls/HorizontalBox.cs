/*
 * Container laid out horizontally by HorizontalLayout with autoSize on; the second constructor
 * also attaches it to a parent.
 */
using RallaTo.Display;
using RallaTo.UserInterface.Layouts;


namespace RallaTo.UserInterface.Controls
{

	public class HorizontalBox : ContainerBase
	{
		public HorizontalBox() : base(new HorizontalLayout())
		{
			autoSize = true;
		}


		public HorizontalBox(DisplayContainer parent) : this()
		{
			this.parent = parent;
		}
	}
}
