using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace RallaTo.Display
{
	/// <summary>
	/// Holds children drawn in order: index 0 first, the last child on top. A disabled container
	/// takes no input for itself or its children.
	/// </summary>
	public class DisplayContainer : DisplayObject
	{
		private readonly List<DisplayObject> _children = new List<DisplayObject>();
		private bool _enabled = true;

		/// <summary>
		/// A disabled container takes no input; onEnabledChange runs when this changes.
		/// </summary>
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				onEnabledChange();
			}
		}

		protected virtual void onEnabledChange()
		{
		}

		public DisplayContainer()
		{
		}

		public DisplayContainer(DisplayContainer parent)
		{
			this.parent = parent;
		}

		/// <summary>
		/// A new container holding displayObject.
		/// </summary>
		public static DisplayContainer createFrom(DisplayObject displayObject)
		{
			var container = new DisplayContainer();
			container.addChild(displayObject);
			return container;
		}

		public List<DisplayObject> children
		{
			get { return _children; }
		}

		public int numChildren
		{
			get { return _children.Count; }
		}

		public DisplayObject getChildAt(int index)
		{
			return _children[index];
		}

		public DisplayObject getTopChild()
		{
			return _children.Count > 0 ? _children[_children.Count - 1] : null;
		}

		public DisplayObject addChild(DisplayObject child)
		{
			return addChildAt(child, _children.Count);
		}

		/// <summary>
		/// Inserts child at index (clamped to the children range), taking it from its old parent.
		/// </summary>
		public DisplayObject addChildAt(DisplayObject child, int index)
		{
			if (child._parent == this)
			{
				setChildIndex(child, index);
				return child;
			}
			// Moving between containers is not leaving: a pooled object stays out of its pool.
			if (child._parent != null)
				child._parent.removeChild(child, false);
			index = MathHelper.Clamp(index, 0, _children.Count);
			_children.Insert(index, child);
			child._parent = this;
			if (isOnStage)
				child.setOnStage(true);
			return child;
		}

		/// <summary>
		/// Inserts child just below reference (a child of this container).
		/// </summary>
		public DisplayObject addChildBefore(DisplayObject reference, DisplayObject child)
		{
			int index = _children.IndexOf(reference);
			if (index < 0)
				throw new ArgumentException("Not a child of this container");
			if (child._parent == this)
			{
				setChildIndex(child, _children.IndexOf(child) < index ? index - 1 : index);
				return child;
			}
			return addChildAt(child, index);
		}

		public void removeChild(DisplayObject child)
		{
			removeChild(child, true);
		}

		private void removeChild(DisplayObject child, bool detached)
		{
			int index = _children.IndexOf(child);
			if (index < 0)
				return;
			_children.RemoveAt(index);
			child._parent = null;
			if (child.isOnStage)
				child.setOnStage(false);
			if (detached)
				child.onDetached();
		}

		public void removeChildren()
		{
			while (_children.Count > 0)
				removeChild(_children[_children.Count - 1]);
		}

		/// <summary>
		/// Moves child to index, clamped to the last position.
		/// </summary>
		public void setChildIndex(DisplayObject child, int index)
		{
			int old = _children.IndexOf(child);
			if (old < 0)
				throw new ArgumentException("Not a child of this container");
			_children.RemoveAt(old);
			_children.Insert(MathHelper.Clamp(index, 0, _children.Count), child);
		}

		/// <summary>
		/// Brings pending state (clip frames) of this container and its children up to date now,
		/// so bounds and transforms can be read before the next draw.
		/// </summary>
		public virtual void validateDisplayObject()
		{
			foreach (var child in _children)
			{
				var container = child as DisplayContainer;
				if (container != null)
					container.validateDisplayObject();
			}
		}

		internal override void setOnStage(bool value)
		{
			if (isOnStage == value)
				return;
			base.setOnStage(value);
			// A child may leave while the event runs, so walk a copy.
			foreach (var child in _children.ToArray())
			{
				if (child._parent == this)
					child.setOnStage(value);
			}
		}

		/// <summary>
		/// The union of the visible children's bounds, in this container's space.
		/// </summary>
		public override Rectangle internalBounds
		{
			get
			{
				Rectangle result = Rectangle.Empty;
				bool first = true;
				foreach (var child in _children)
				{
					if (!child.visible)
						continue;
					Rectangle b = child.getLocalBounds();
					if (b.Width == 0 && b.Height == 0 && child.internalBounds.IsEmpty)
						continue;
					result = first ? b : Rectangle.Union(result, b);
					first = false;
				}
				return result;
			}
		}
	}
}
