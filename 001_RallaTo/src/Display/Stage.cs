using System;
using System.Threading;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RallaTo.Display.Controllers;
using RallaTo.Platforms;

namespace RallaTo.Display
{
	/// <summary>
	/// Owns the MonoGame game and the display list. Each tick: queued events run, input is read,
	/// frame animations and enter-frame listeners advance, then root is drawn. Everything runs on
	/// the game thread; addEvent may be called from any thread.
	/// </summary>
	public static class Stage
	{
		/// <summary>
		/// The game thread's context: work posted back to the main thread (a platform's callback)
		/// runs as a stage event.
		/// </summary>
		private class StageSynchronizationContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback callback, object state)
			{
				addEvent(() => callback(state));
			}
		}

		private class StageGame : Game
		{
			protected override void Initialize()
			{
				base.Initialize();
				onDeviceReady();
			}

			protected override void Update(GameTime gameTime)
			{
				guard(update);
				base.Update(gameTime);
			}

			protected override void Draw(GameTime gameTime)
			{
				guard(draw);
				base.Draw(gameTime);
			}

			// The window's focus and the program's end raise the platform events in the order of
			// the Android activity's OnStart and OnStop.
			protected override void OnActivated(object sender, EventArgs args)
			{
				base.OnActivated(sender, args);
				guard(AppPlatform.dispatchEnterForeground);
				guard(AppPlatform.dispatchAppActivate);
			}

			protected override void OnDeactivated(object sender, EventArgs args)
			{
				base.OnDeactivated(sender, args);
				guard(AppPlatform.dispatchAppDeactivate);
				guard(AppPlatform.dispatchEnterBackground);
			}

			protected override void OnExiting(object sender, ExitingEventArgs args)
			{
				if (IsActive)
					OnDeactivated(sender, args);
				guard(AppPlatform.dispatchAppClosing);
				base.OnExiting(sender, args);
			}
		}

		private static StageGame _game;
		private static GraphicsDeviceManager _graphicsDeviceManager;
		private static DrawBatch _drawBatch;
		private static readonly DisplayContainer _root = new DisplayContainer();
		private static readonly InputController _input = new InputController();
		private static readonly List<Action> _events = new List<Action>();
		private static readonly List<DisplayObject> _enterFrameObjects = new List<DisplayObject>();
		private static readonly List<FrameAnimation> _animations = new List<FrameAnimation>();
		private static Action _onReady;
		private static int _frameRate = 60;
		private static long _tick;

		public static event Action enterFrameEvent;
		public static Action<Exception> exceptionHandler;
		public static Color fillColor = Color.Black;
		public static bool useFillColor;

		/// <summary>
		/// The frame a Sprite without a resource shows.
		/// </summary>
		public static SheetFrame pixel;

		static Stage()
		{
			_root._isOnStage = true;
		}

		/// <summary>
		/// Makes the game and its device manager; the window has the platform's device size.
		/// </summary>
		public static void initialize(DisplayOrientation orientation)
		{
			// A stage already made (the tests' host) is kept.
			if (_game != null)
				return;
			_game = new StageGame();
			_graphicsDeviceManager = new GraphicsDeviceManager(_game);
			_graphicsDeviceManager.SupportedOrientations = orientation;
			Point size = AppPlatform.instance.deviceSize;
			_graphicsDeviceManager.PreferredBackBufferWidth = size.X;
			_graphicsDeviceManager.PreferredBackBufferHeight = size.Y;
			_game.IsMouseVisible = true;
			frameRate = _frameRate;
		}

		/// <summary>
		/// Runs the game loop (returns when the game exits); onReady is called on the game thread
		/// once the graphics device exists.
		/// </summary>
		public static void run(Action onReady)
		{
			// On a stage already running (the tests' host), onReady runs at the next tick.
			if (_drawBatch != null)
			{
				addEvent(onReady);
				return;
			}
			_onReady = onReady;
			_game.Run();
		}

		private static void onDeviceReady()
		{
			SynchronizationContext.SetSynchronizationContext(new StageSynchronizationContext());
			_drawBatch = new DrawBatch(_game.GraphicsDevice);
			var ready = _onReady;
			_onReady = null;
			if (ready != null)
				guard(ready);
		}

		/// <summary>
		/// Runs action, passing an exception to exceptionHandler (rethrown when there is none).
		/// </summary>
		private static void guard(Action action)
		{
			if (exceptionHandler == null)
			{
				action();
				return;
			}
			try
			{
				action();
			}
			catch (Exception e)
			{
				exceptionHandler(e);
			}
		}

		#region Properties

		public static Game xnaGame
		{
			get { return _game; }
		}

		public static GraphicsDeviceManager graphicsDeviceManager
		{
			get { return _graphicsDeviceManager; }
		}

		public static GraphicsDevice graphicsDevice
		{
			get { return _game != null ? _game.GraphicsDevice : null; }
		}

		public static DrawBatch drawBatch
		{
			get { return _drawBatch; }
		}

		public static DisplayContainer root
		{
			get { return _root; }
		}

		public static InputController input
		{
			get { return _input; }
		}

		/// <summary>
		/// The back buffer size; before the device exists, the platform's device size, which
		/// initialize asks for.
		/// </summary>
		public static Point size
		{
			get
			{
				var device = graphicsDevice;
				if (device != null)
					return new Point(device.PresentationParameters.BackBufferWidth, device.PresentationParameters.BackBufferHeight);
				return AppPlatform.instance.deviceSize;
			}
		}

		/// <summary>
		/// Ticks per second; the game runs at a fixed step.
		/// </summary>
		public static int frameRate
		{
			get { return _frameRate; }
			set
			{
				_frameRate = value;
				if (_game != null)
				{
					_game.IsFixedTimeStep = true;
					_game.TargetElapsedTime = TimeSpan.FromSeconds(1.0 / value);
				}
			}
		}

		/// <summary>
		/// Ticks run since the start.
		/// </summary>
		public static long tick
		{
			get { return _tick; }
		}

		public static IButton pressedButton
		{
			get { return _input.pressedButton; }
		}

		#endregion

		public static int timeToFrames(int milliseconds)
		{
			return (int)Math.Round(milliseconds * _frameRate / 1000.0);
		}

		public static double framesToTime(int frames)
		{
			return frames * 1000.0 / _frameRate;
		}

		/// <summary>
		/// Queues action to run on the game thread at the start of the next tick. Safe from any
		/// thread.
		/// </summary>
		public static void addEvent(Action action)
		{
			lock (_events)
				_events.Add(action);
		}

		public static void collectMemory(string reason)
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
		}

		/// <summary>
		/// Calls onDispose, then ends the game loop.
		/// </summary>
		public static void dispose(Action onDispose)
		{
			if (onDispose != null)
				onDispose();
			if (_game != null)
				_game.Exit();
		}

		internal static void addEnterFrameObject(DisplayObject displayObject)
		{
			if (!_enterFrameObjects.Contains(displayObject))
				_enterFrameObjects.Add(displayObject);
		}

		internal static void addAnimation(FrameAnimation animation)
		{
			if (!_animations.Contains(animation))
				_animations.Add(animation);
		}

		/// <summary>
		/// One tick of the game: queued events, input, animations, enter-frame listeners.
		/// </summary>
		internal static void update()
		{
			_tick++;
			Action[] actions;
			lock (_events)
			{
				actions = _events.ToArray();
				_events.Clear();
			}
			// Each event on its own, so one that fails does not hold back the others.
			foreach (var action in actions)
				guard(action);

			_input.update();

			for (int i = 0; i < _animations.Count; i++)
			{
				// Animations off stage leave the list; they come back when their target does.
				var animation = _animations[i];
				if (!animation.isPlaying || !animation.target.isOnStage)
				{
					_animations.RemoveAt(i--);
					continue;
				}
				animation.update();
			}

			for (int i = 0; i < _enterFrameObjects.Count; i++)
			{
				var displayObject = _enterFrameObjects[i];
				if (!displayObject.hasEnterFrameListeners || !displayObject.isOnStage)
				{
					_enterFrameObjects.RemoveAt(i--);
					continue;
				}
				displayObject.dispatchEnterFrame();
			}

			if (enterFrameEvent != null)
				enterFrameEvent();
		}

		internal static void draw()
		{
			var device = graphicsDevice;
			if (useFillColor)
				device.Clear(fillColor);
			_drawBatch.begin(null);
			drawObject(_root, null);
			_drawBatch.end();
		}

		private static void drawObject(DisplayObject displayObject, DrawOptions inherited)
		{
			if (!displayObject.visible)
				return;
			displayObject.validateCompositeMatrix();
			var options = displayObject.drawOptions ?? inherited;
			_drawBatch.setOptions(options);
			displayObject.draw();
			var container = displayObject as DisplayContainer;
			if (container == null)
				return;
			var children = container.children;
			for (int i = 0; i < children.Count; i++)
				drawObject(children[i], options);
		}
	}
}
