using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;

namespace RallaTo.Display
{
	/// <summary>
	/// Runs the action of a key on the frame it goes down. A key holds one action: the first added
	/// for it stays until clearActions.
	/// </summary>
	public class HotKeyController
	{
		private readonly Dictionary<Keys, Action> _actions = new Dictionary<Keys, Action>();
		private readonly HashSet<Keys> _down = new HashSet<Keys>();
		private readonly List<Action> _due = new List<Action>();

		public HotKeyController()
		{
			Stage.enterFrameEvent += onEnterFrame;
		}

		public void addAction(Keys key, Action action)
		{
			if (!_actions.ContainsKey(key))
			{
				_actions.Add(key, action);
			}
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
				else if (_down.Add(pair.Key))
				{
					_due.Add(pair.Value);
				}
			}
			// Run after the walk: an action may change the actions.
			foreach (var action in _due)
			{
				action();
			}
			_due.Clear();
		}
	}
}
