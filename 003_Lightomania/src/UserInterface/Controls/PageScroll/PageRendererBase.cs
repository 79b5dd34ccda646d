/*
 * Base page control whose selected flag, read by PageIndicatorController, subclasses may override.
 */
namespace Lightomania.UserInterface.Controls.PageScroll
{
	using Abstracts;

	class PageRendererBase:AppControl
	{
		protected bool          pageSelected;
		public PageScroll pageScroll;

		public virtual bool selected
		{
			get { return pageSelected; }
			set { pageSelected = value; }
		}
	}
}
