/*
 * Lazy filter used by EnumeratorUtil.where. MoveNext pulls from the parent until an item passes
 * the condition, skipping the rest, and Current keeps the last passing item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace RallaTo.Common.Utils
{
	internal struct WhereEnumerator<T> : IEnumerator<T>, IDisposable, IEnumerator
	{
		private IEnumerator<T> _parentEnumerator;
		private readonly Predicate<T> _contition;
		private T _current;
		public WhereEnumerator(IEnumerator<T> parentEnumerator, Predicate<T> contition) : this()
		{
			this._parentEnumerator = parentEnumerator;
			this._contition = contition;
		}
		public void Dispose()
		{
		}
		public bool MoveNext()
		{
			while (this._parentEnumerator.MoveNext())
			{
				T current = this._parentEnumerator.Current;
				if (this._contition(current))
				{
					this._current = current;
					return true;
				}
			}
			// The parent is exhausted here, and _current still holds the last match.
			return false;
		}
		public void Reset()
		{
			throw new NotSupportedException();
		}
		public T Current
		{
			get
			{
				return this._current;
			}
		}
		object IEnumerator.Current
		{
			get
			{
				return this._current;
			}
		}
	}
}
