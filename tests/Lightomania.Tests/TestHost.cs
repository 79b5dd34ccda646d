using System;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework;
using RallaTo.Display;

namespace Lightomania.Tests
{
	/// <summary>
	/// The one Stage (MonoGame game, window, graphics device) of the test process, started on
	/// first use on its own thread; needs a display (xvfb-run). run() executes an action on the
	/// game thread and waits; click() presses the real X pointer over the window.
	/// </summary>
	public static class TestHost
	{
		private static readonly object _lock = new object();
		private static Thread _gameThread;
		private static Exception _startError;

		/// <summary>
		/// Starts the stage once per process; later calls return at once.
		/// </summary>
		public static void ensureStarted()
		{
			lock (_lock)
			{
				if (_gameThread != null)
				{
					if (_startError != null)
						throw new InvalidOperationException("Stage failed to start", _startError);
					return;
				}
				Environment.SetEnvironmentVariable("ALSOFT_DRIVERS", "null");
				var ready = new ManualResetEventSlim();
				_gameThread = new Thread(() =>
				{
					try
					{
						Stage.initialize(DisplayOrientation.Portrait);
						Stage.run(ready.Set);
					}
					catch (Exception e)
					{
						_startError = e;
						ready.Set();
					}
				});
				_gameThread.IsBackground = true;
				_gameThread.Start();
				ready.Wait();
				if (_startError != null)
					throw new InvalidOperationException("Stage failed to start", _startError);
			}
		}

		/// <summary>
		/// Runs action on the game thread at the start of the next tick and waits for it;
		/// an exception is rethrown here.
		/// </summary>
		public static void run(Action action)
		{
			ensureStarted();
			Exception error = null;
			var done = new ManualResetEventSlim();
			Stage.addEvent(() =>
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					error = e;
				}
				done.Set();
			});
			if (!done.Wait(TimeSpan.FromSeconds(30)))
				throw new TimeoutException("The game thread did not run the action");
			if (error != null)
				throw new Exception("Game thread action failed", error);
		}

		public static T run<T>(Func<T> func)
		{
			T result = default(T);
			run(() => { result = func(); });
			return result;
		}

		/// <summary>
		/// Waits until count more ticks have run, counted on the game thread (the first is the
		/// tick that starts next).
		/// </summary>
		public static void waitTicks(int count)
		{
			var done = new ManualResetEventSlim();
			int left = count;
			Action onTick = null;
			onTick = () =>
			{
				if (--left > 0)
					return;
				Stage.enterFrameEvent -= onTick;
				done.Set();
			};
			run(() =>
			{
				if (count > 0)
					Stage.enterFrameEvent += onTick;
				else
					done.Set();
			});
			if (!done.Wait(TimeSpan.FromSeconds(30)))
				throw new TimeoutException("The game did not tick");
		}

		/// <summary>
		/// Moves the X pointer to stage pixel point, presses the left button for holdTicks ticks (a
		/// few by default) and releases it, as a user would.
		/// </summary>
		public static void click(Vector2 point, int holdTicks = 3)
		{
			press(point, point, 0, holdTicks);
		}

		/// <summary>
		/// Presses the left button at stage pixel point from, moves the X pointer to to in steps
		/// (a tick each) and releases it there, as a finger dragging.
		/// </summary>
		public static void drag(Vector2 from, Vector2 to, int steps = 20)
		{
			press(from, to, steps, 2);
		}

		private static void press(Vector2 from, Vector2 to, int steps, int holdTicks)
		{
			withDisplay((display, bounds) =>
			{
				XTestFakeMotionEvent(display, -1, bounds.X + (int)from.X, bounds.Y + (int)from.Y, 0);
				XFlush(display);
				waitTicks(2);
				XTestFakeButtonEvent(display, 1, true, 0);
				XFlush(display);
				waitTicks(holdTicks);
				for (int i = 1; i <= steps; i++)
				{
					var p = Vector2.Lerp(from, to, i / (float)steps);
					XTestFakeMotionEvent(display, -1, bounds.X + (int)p.X, bounds.Y + (int)p.Y, 0);
					XFlush(display);
					waitTicks(1);
				}
				if (steps > 0)
					waitTicks(2);
				XTestFakeButtonEvent(display, 1, false, 0);
				XFlush(display);
				waitTicks(3);
			});
		}

		/// <summary>
		/// Presses and releases the key with this X keysym (0xff1b Escape, 0xff08 BackSpace) over
		/// the window, a few ticks each way.
		/// </summary>
		public static void pressKey(ulong keysym)
		{
			withDisplay((display, bounds) =>
			{
				// The window has the keyboard while the pointer is over it.
				XTestFakeMotionEvent(display, -1, bounds.X + 1, bounds.Y + 1, 0);
				uint keycode = XKeysymToKeycode(display, keysym);
				XTestFakeKeyEvent(display, keycode, true, 0);
				XFlush(display);
				waitTicks(3);
				XTestFakeKeyEvent(display, keycode, false, 0);
				XFlush(display);
				waitTicks(3);
			});
		}

		/// <summary>
		/// Gives the keyboard focus to the window, or to the root window as a user switching away
		/// would, and waits a few ticks for the game to see it.
		/// </summary>
		public static void focus(bool onWindow)
		{
			withDisplay((display, bounds) =>
			{
				IntPtr root = XDefaultRootWindow(display);
				XTestFakeMotionEvent(display, -1, bounds.X + 1, bounds.Y + 1, 0);
				XSync(display, false);
				XQueryPointer(display, root, out _, out IntPtr window, out _, out _, out _, out _, out _);
				XSetInputFocus(display, onWindow ? window : root, 1, 0);
				XFlush(display);
				waitTicks(3);
			});
		}

		private static void withDisplay(Action<IntPtr, Rectangle> action)
		{
			ensureStarted();
			var bounds = run(() => Stage.xnaGame.Window.ClientBounds);
			IntPtr display = XOpenDisplay(IntPtr.Zero);
			if (display == IntPtr.Zero)
				throw new InvalidOperationException("No X display");
			try
			{
				action(display, bounds);
			}
			finally
			{
				XCloseDisplay(display);
			}
		}

		[DllImport("libX11.so.6")]
		private static extern IntPtr XOpenDisplay(IntPtr name);

		[DllImport("libX11.so.6")]
		private static extern byte XKeysymToKeycode(IntPtr display, ulong keysym);

		[DllImport("libXtst.so.6")]
		private static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool isPress, ulong delay);

		[DllImport("libX11.so.6")]
		private static extern int XCloseDisplay(IntPtr display);

		[DllImport("libX11.so.6")]
		private static extern IntPtr XDefaultRootWindow(IntPtr display);

		[DllImport("libX11.so.6")]
		private static extern bool XQueryPointer(IntPtr display, IntPtr window, out IntPtr root, out IntPtr child, out int rootX, out int rootY, out int x, out int y, out uint mask);

		[DllImport("libX11.so.6")]
		private static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, ulong time);

		[DllImport("libX11.so.6")]
		private static extern int XSync(IntPtr display, bool discard);

		[DllImport("libX11.so.6")]
		private static extern int XFlush(IntPtr display);

		[DllImport("libXtst.so.6")]
		private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, ulong delay);

		[DllImport("libXtst.so.6")]
		private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool isPress, ulong delay);
	}
}
