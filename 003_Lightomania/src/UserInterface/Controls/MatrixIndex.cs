/*
 * Holds an integer (i, j) pair with value equality and component-wise negation, addition and
 * subtraction. The operators change their by-value copies, so the operands are never altered.
 */
namespace Lightomania.UserInterface.Controls
{
	using System;

	struct MatrixIndex:IEquatable<MatrixIndex>
	{
		public int i;
		public int j;

		public MatrixIndex(int i, int j)
		{
			this.i = i;
			this.j = j;
		}

		public static MatrixIndex operator -(MatrixIndex value)
		{
			value.i = -value.i;
			value.j = -value.j;   
			return value;
		}

		public static bool operator ==(MatrixIndex value1, MatrixIndex value2)
		{
			return value1.i == value2.i && value1.j == value2.j;
		}

		public static bool operator !=(MatrixIndex value1, MatrixIndex value2)
		{
			return value1.i != value2.i || value1.j != value2.j;
		}

		public static MatrixIndex operator +(MatrixIndex value1, MatrixIndex value2)
		{
			value1.i += value2.i;
			value1.j += value2.j;
			return value1;
		}

		public static MatrixIndex operator -(MatrixIndex value1, MatrixIndex value2)
		{
			value1.i -= value2.i;
			value1.j -= value2.j;
			return value1;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is MatrixIndex)) { return false; }
			var other = (MatrixIndex)obj;
			return i == other.i && j == other.j;
		}

		public bool Equals(MatrixIndex other)
		{
			return i == other.i && j == other.j;
		}

		/// <summary>
		/// Sum of the two hashes, so (1, 2) and (2, 1) share a hash; Equals still tells them apart.
		/// </summary>
		public override int GetHashCode()
		{
			return i.GetHashCode() + j.GetHashCode();
		}
	}
}
