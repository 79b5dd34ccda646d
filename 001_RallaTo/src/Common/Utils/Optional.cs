/*
 * A struct wrapper around a reference that may be null: hasValue means the value is not null.
 * Implicit conversions let T and Optional<T> stand in for each other, and default(Optional<T>) is
 * empty.
 */
using System;
using System.Runtime.InteropServices;
namespace RallaTo.Common.Utils
{
	public static class Optional
	{
		public static Optional<T> empty<T>() where T : class
		{
			return new Optional<T>(default(T));
		}
		public static Optional<T> value<T>(T item) where T : class
		{
			return new Optional<T>(item);
		}
	}
	public struct Optional<T> where T : class
	{
		public readonly T value;
		public bool hasValue
		{
			get
			{
				return this.value != null;
			}
		}
		public bool isEmpty
		{
			get
			{
				return this.value == null;
			}
		}
		public Optional(T value)
		{
			this.value = value;
		}
		/// <summary>
		/// default(R) is null, which the implicit conversion turns into an empty Optional&lt;R&gt;.
		/// </summary>
		public Optional<R> apply<R>(Func<T, R> func) where R : class
		{
			return (!this.hasValue) ? default(R) : func(this.value);
		}
		public Optional<T> apply(Action<T> action)
		{
			if (this.hasValue)
			{
				action(this.value);
			}
			return this;
		}
		public static implicit operator T(Optional<T> optional)
		{
			return optional.value;
		}
		public static implicit operator Optional<T>(T value)
		{
			return new Optional<T>(value);
		}
	}
}
