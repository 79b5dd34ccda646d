using System;
using System.Collections.Generic;

namespace RallaTo.Common.Utils
{
	/// <summary>
	/// Free objects kept for reuse. getObject hands out a free one (or a new one from
	/// objectFactory) after initAction; putObject gives it back. With ObjectPool.globalEnabled
	/// off nothing is kept: every getObject makes a new object.
	/// </summary>
	public class ObjectPool<T> where T : class
	{
		private readonly Stack<T> _objects = new Stack<T>();
		public Func<T> objectFactory;
		public Action<T> initAction;

		public ObjectPool()
		{
		}

		public ObjectPool(Func<T> objectFactory)
		{
			this.objectFactory = objectFactory;
		}

		public int objectsCount
		{
			get { return _objects.Count; }
		}

		public void precacheObjects(int count)
		{
			if (!ObjectPool.globalEnabled)
				return;
			for (int i = 0; i < count; i++)
				_objects.Push(objectFactory());
		}

		public T getObject()
		{
			T obj = _objects.Count > 0 ? _objects.Pop() : objectFactory();
			if (initAction != null)
				initAction(obj);
			return obj;
		}

		public void putObject(T obj)
		{
			if (ObjectPool.globalEnabled && !_objects.Contains(obj))
				_objects.Push(obj);
		}
	}
}
