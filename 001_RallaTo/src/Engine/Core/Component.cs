using System.Collections.Generic;

namespace RallaTo.Engine.Core
{
	/// <summary>
	/// A part of the engine's tree. A component added to an initialized parent (or a running
	/// engine) is initialized at once; one added earlier is initialized after its parent. While
	/// initialized it gets onUpdate every engine step if isUpdatable, then its children are
	/// updated. Removing disposes it and its children; a removed component may be added again, and
	/// its next initialize brings back only the children added to it again, not those disposed with it.
	/// </summary>
	public class Component
	{
		private ComponentList _components;
		internal Engine topOf;
		internal bool dropped;

		public Component parent { get; private set; }
		public Engine engine { get; private set; }
		public bool isInitialized { get; private set; }
		public bool isDisposed { get; private set; }
		public bool isUpdatable { get; set; }

		public void addComponent(Component component)
		{
			component.dropped = false;
			if (component.parent != this)
			{
				component.removeSelf();
				component.parent = this;
				(_components ?? (_components = new ComponentList())).add(component);
			}
			if (isInitialized && !component.isInitialized)
			{
				component.initialize(engine);
			}
		}

		public void removeComponent(Component component)
		{
			if (component == null || component.parent != this)
			{
				return;
			}
			// Disposed while still attached, so onDispose can reach its parent.
			component.dispose();
			_components.remove(component);
			component.parent = null;
		}

		public void removeSelf()
		{
			if (parent != null)
			{
				parent.removeComponent(this);
			}
			else if (topOf != null)
			{
				topOf.removeComponent(this);
			}
		}

		internal virtual void initialize(Engine engine)
		{
			this.engine = engine;
			isDisposed = false;
			isInitialized = true;
			onInitialize();
			if (_components != null && isInitialized)
			{
				_components.initialize(engine);
			}
		}

		internal virtual void dispose()
		{
			if (!isInitialized)
			{
				return;
			}
			isInitialized = false;
			if (_components != null)
			{
				_components.dispose();
			}
			onDispose();
			isDisposed = true;
			engine = null;
		}

		internal virtual void update()
		{
			if (isUpdatable)
			{
				onUpdate();
			}
			if (_components != null && isInitialized)
			{
				_components.update();
			}
		}

		protected virtual void onInitialize()
		{
		}

		protected virtual void onUpdate()
		{
		}

		protected virtual void onDispose()
		{
		}
	}

	/// <summary>
	/// Children in the order they were added. Removing one while the list is being walked leaves
	/// a hole that is closed after the walk; one added during the walk is visited in it.
	/// </summary>
	internal class ComponentList
	{
		private readonly List<Component> _items = new List<Component>();
		private int _walking;

		public void add(Component component)
		{
			_items.Add(component);
		}

		public void remove(Component component)
		{
			int index = _items.IndexOf(component);
			if (index < 0)
			{
				return;
			}
			if (_walking > 0)
			{
				_items[index] = null;
			}
			else
			{
				_items.RemoveAt(index);
			}
		}

		public void initialize(Engine engine)
		{
			_walking++;
			for (int i = 0; i < _items.Count; i++)
			{
				var item = _items[i];
				if (item != null && !item.isInitialized && !item.dropped)
				{
					item.initialize(engine);
				}
			}
			end();
		}

		public void update()
		{
			_walking++;
			for (int i = 0; i < _items.Count; i++)
			{
				var item = _items[i];
				if (item != null && item.isInitialized)
				{
					item.update();
				}
			}
			end();
		}

		public void dispose()
		{
			_walking++;
			for (int i = _items.Count - 1; i >= 0; i--)
			{
				var item = _items[i];
				if (item != null)
				{
					item.dispose();
					item.dropped = true;
				}
			}
			end();
		}

		public IEnumerable<Component> items
		{
			get
			{
				foreach (var item in _items.ToArray())
				{
					if (item != null)
					{
						yield return item;
					}
				}
			}
		}

		public void clear()
		{
			_items.Clear();
		}

		private void end()
		{
			if (--_walking == 0)
			{
				_items.RemoveAll(it => it == null);
			}
		}
	}
}
