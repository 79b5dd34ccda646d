using System;
using System.Globalization;
using System.Text;

namespace RallaTo.Common.Utils
{
	public static class StringUtil
	{
		/// <summary>
		/// Parses an integer written with the invariant culture; a bad string throws FormatException.
		/// </summary>
		public static int toInt(string value)
		{
			return int.Parse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Appends value in the given base (2..16), left-padded with padChar to padAmount digits.
		/// </summary>
		public static StringBuilder AppendNum(this StringBuilder sb, long value, uint padAmount = 0, char padChar = '0', uint baseVal = 10)
		{
			if (value < 0)
			{
				sb.Append('-');
				value = -value;
			}
			int start = sb.Length;
			do
			{
				sb.Insert(start, "0123456789ABCDEF"[(int)(value % baseVal)]);
				value /= baseVal;
			} while (value > 0);
			while (sb.Length - start < padAmount)
				sb.Insert(start, padChar);
			return sb;
		}

		/// <summary>
		/// Appends value with decimalPlaces digits after the point (rounded), the whole part padded
		/// to padAmount digits; forceSign writes '+' before a value that is not negative.
		/// </summary>
		public static StringBuilder AppendNum(this StringBuilder sb, float value, uint decimalPlaces, uint padAmount = 0, char padChar = '0', bool forceSign = false)
		{
			if (forceSign && value >= 0)
				sb.Append('+');
			double scale = Math.Pow(10, decimalPlaces);
			long scaled = (long)Math.Round(Math.Abs((double)value) * scale);
			if (value < 0 && scaled != 0)
				sb.Append('-');
			sb.AppendNum(scaled / (long)scale, padAmount, padChar, 10u);
			if (decimalPlaces > 0)
			{
				sb.Append('.');
				sb.AppendNum(scaled % (long)scale, decimalPlaces, '0', 10u);
			}
			return sb;
		}
	}
}
