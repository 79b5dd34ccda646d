/*
 * Drives a component tree from the stage's frame event. start subscribes onEnterFrame and
 * initializes the top-level components; each unpaused frame then runs doStep, which advances the
 * tween manager before updating the components. stop unsubscribes, disposes the components, clears
 * their topOf links and empties the component list and tweens. After that the engine is disposed
 * for good: start and addComponent do nothing. Pausing only gates onEnterFrame, so doStepsForce
 * still steps.
 */
using System;
using System.Collections.Generic;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Motion;

namespace RallaTo.Engine.Core
{
	/// <summary>
	/// Runs a tree of components, one step per stage frame from start() to stop(): its tweens
	/// first, then the components in the order they were added. Components added before start()
	/// are initialized by start(). While paused nothing steps; stop() disposes every component.
	/// </summary>
	public class Engine : IHasTweenManager
	{
		private readonly ComponentList _components = new ComponentList();
		private readonly TweenManager _tweenManager = new TweenManager(false);
		private bool _isRunning;
		private bool _isPaused;

		public event Action<Engine> pauseEvent;
		public event Action<Engine> resumeEvent;

		public Engine(object context)
		{
		}

		public TweenManager tweenManager
		{
			get { return _tweenManager; }
		}

		public bool isDisposed { get; private set; }

		public bool isPaused
		{
			get { return _isPaused; }
			set
			{
				// Events fire only on a real change, so pausing twice raises pauseEvent once.
				if (_isPaused == value)
				{
					return;
				}
				_isPaused = value;
				EventUtil.dispatch(_isPaused ? pauseEvent : resumeEvent, this);
			}
		}

		public void pause()
		{
			isPaused = true;
		}

		public void resume()
		{
			isPaused = false;
		}

		public void start()
		{
			// The running check keeps onEnterFrame from being subscribed twice.
			if (_isRunning || isDisposed)
			{
				return;
			}
			_isRunning = true;
			Stage.enterFrameEvent += onEnterFrame;
			_components.initialize(this);
		}

		public void stop()
		{
			if (isDisposed)
			{
				return;
			}
			if (_isRunning)
			{
				Stage.enterFrameEvent -= onEnterFrame;
			}
			_isRunning = false;
			isDisposed = true;
			_components.dispose();
			// topOf is cleared only after dispose, so onDispose can still reach this engine. Once
			// cleared, a later removeSelf no longer routes here.
			foreach (var component in _components.items)
			{
				component.topOf = null;
			}
			_components.clear();
			_tweenManager.removeAllTweens();
		}

		public void addComponent(Component component)
		{
			if (isDisposed)
			{
				return;
			}
			// Components disposed with an earlier parent are marked dropped, and
			// ComponentList.initialize skips them. Clearing the mark lets start initialize this
			// one.
			component.dropped = false;
			if (component.topOf != this)
			{
				component.removeSelf();
				component.topOf = this;
				_components.add(component);
			}
			if (_isRunning && !component.isInitialized)
			{
				component.initialize(this);
			}
		}

		public void removeComponent(Component component)
		{
			if (component == null || component.topOf != this)
			{
				return;
			}
			component.dispose();
			_components.remove(component);
			component.topOf = null;
		}

		public T getComponentByType<T>() where T : Component
		{
			foreach (var component in _components.items)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		public IEnumerator<T> getIterator<T>() where T : Component
		{
			foreach (var component in _components.items)
			{
				if (component is T)
				{
					yield return (T)component;
				}
			}
		}

		/// <summary>
		/// Runs the given number of steps at once, paused or not.
		/// </summary>
		public void doStepsForce(int steps)
		{
			for (int i = 0; i < steps; i++)
			{
				doStep();
			}
		}

		private void onEnterFrame()
		{
			if (!_isPaused)
			{
				doStep();
			}
		}

		private void doStep()
		{
			// Tweens advance one frame's time before the components update, so the components read
			// this frame's tweened values.
			_tweenManager.update((float)Stage.framesToTime(1));
			_components.update();
		}
	}
}
