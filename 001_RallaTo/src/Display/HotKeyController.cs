using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;

namespace RallaTo.Display
{
	/// <summary>
	/// Runs the actions of a key on the frame it goes down.
	/// </summary>
	public class HotKeyController
	{
		private readonly List<KeyValuePair<Keys, Action>> _actions = new List<KeyValuePair<Keys, Action>>();
		private readonly HashSet<Keys> _down = new HashSet<Keys>();
		private readonly List<Action> _due = new List<Action>();

		public HotKeyController()
		{
			Stage.enterFrameEvent += onEnterFrame;
		}

		public void addAction(Keys key, Action action)
		{
			_actions.Add(new KeyValuePair<Keys, Action>(key, action));
		}

		public void clearActions()
		{
			_actions.Clear();
		}

		private void onEnterFrame()
		{
			foreach (var pair in _actions)
			{
				if (!Stage.input.isKeyDown(pair.Key))
				{
					_down.Remove(pair.Key);
				}
				else if (!_down.Contains(pair.Key))
				{
					_due.Add(pair.Value);
				}
			}
			foreach (var pair in _actions)
			{
				if (Stage.input.isKeyDown(pair.Key))
				{
					_down.Add(pair.Key);
				}
			}
			// Run after the walk: an action may change the list.
			foreach (var action in _due)
			{
				action();
			}
			_due.Clear();
		}
	}
}
