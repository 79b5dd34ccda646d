/*
 * Lazy projection used by EnumeratorUtil.map. Each MoveNext advances the parent once and stores
 * the mapper's result, which Current then returns; before the first move Current is default(R).
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace RallaTo.Common.Utils
{
	internal struct MapEnumerator<T, R> : IEnumerator<R>, IDisposable, IEnumerator
	{
		private IEnumerator<T> _parentEnumerator;
		private readonly Func<T, R> _mapper;
		private R _current;
		public MapEnumerator(IEnumerator<T> parentEnumerator, Func<T, R> mapper) : this()
		{
			this._parentEnumerator = parentEnumerator;
			this._mapper = mapper;
		}
		/// <summary>
		/// Empty, so disposing this wrapper leaves the parent enumerator as it is.
		/// </summary>
		public void Dispose()
		{
		}
		public bool MoveNext()
		{
			bool hasNext = this._parentEnumerator.MoveNext();
			if (hasNext)
			{
				this._current = this._mapper(this._parentEnumerator.Current);
			}
			return hasNext;
		}
		public void Reset()
		{
			throw new NotSupportedException();
		}
		public R Current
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
