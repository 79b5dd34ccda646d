using System.Collections;
using System.Collections.Generic;

namespace RallaTo.Common.Collections
{
	/// <summary>
	/// Walks a list by index, so items added while iterating do not throw and are reached.
	/// </summary>
	public class MutableListIterator<T> : IEnumerator<T>
	{
		private readonly List<T> _list;
		private int _index = -1;

		public MutableListIterator(List<T> list)
		{
			_list = list;
		}

		public bool MoveNext()
		{
			_index++;
			return _index < _list.Count;
		}

		public T Current
		{
			get { return _list[_index]; }
		}

		object IEnumerator.Current
		{
			get { return Current; }
		}

		public void Reset()
		{
			_index = -1;
		}

		public void Dispose()
		{
		}
	}
}
