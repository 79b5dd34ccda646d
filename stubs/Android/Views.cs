// Stands in for Android.Views and Android.Widget (Xamarin.Android): views that keep what is set on them; buttons a caller can press.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Views
{
	[Flags]
	public enum GravityFlags
	{
		Center = 17,
	}

	public class View
	{
		public View(Context context)
		{
		}

		public int Width { get; private set; }

		public void SetWidth(int width)
		{
			// Width returns the value set here; Android's Width is the laid-out size, which
			// setWidth only requests.
			Width = width;
		}

		public void SetPadding(int left, int top, int right, int bottom)
		{
			Padding = new[] { left, top, right, bottom };
		}

		public int[] Padding { get; private set; }
	}

	public interface IWindowManager
	{
		Display DefaultDisplay { get; }
	}

	public class Display : IWindowManager
	{
		internal Display(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public int Width { get; private set; }
		public int Height { get; private set; }

		Display IWindowManager.DefaultDisplay
		{
			get { return this; }
		}
	}
}

namespace Android.Widget
{
	public enum Orientation
	{
		Horizontal = 0,
		Vertical = 1,
	}

	public class TextView : View
	{
		public TextView(Context context) : base(context)
		{
		}

		public string Text { get; set; }
		public GravityFlags Gravity { get; set; }
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context)
		{
		}

		public event EventHandler Click;

		public bool PerformClick()
		{
			var click = Click;
			if (click == null)
				return false;
			click(this, EventArgs.Empty);
			return true;
		}
	}

	public class LinearLayout : View
	{
		private readonly List<View> _children = new List<View>();

		public LinearLayout(Context context) : base(context)
		{
		}

		public Orientation Orientation { get; set; }

		public void AddView(View child)
		{
			_children.Add(child);
		}

		public View GetChildAt(int index)
		{
			// An index out of range throws here; Android's GetChildAt gives null.
			return _children[index];
		}
	}
}
