/*
 * Hashes strings to lowercase hex MD5 and builds strings from array entries chosen by a list of
 * indexes.
 */
using System.Security.Cryptography;
using System.Text;
namespace RallaTo.Common.Utils
{
	public class CryptoUtil
	{
		public static string md5String(string input)
		{
			MD5 mD = MD5.Create();
			// Encoding.ASCII turns any character outside ASCII into '?', so such input hashes as
			// if it held question marks.
			byte[] bytes = Encoding.ASCII.GetBytes(input);
			byte[] array = mD.ComputeHash(bytes);
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < array.Length; i++)
			{
				stringBuilder.Append(array[i].ToString("x2"));
			}
			string result = stringBuilder.ToString();
			return result;
		}
		/// <summary>
		/// Concatenates element entries in segment's order, and repeats are allowed: element
		/// {"a","b","c"} with segment {2,0,2} gives "cac".
		/// </summary>
		public static string unify(string[] element, int[] segment)
		{
			string text = string.Empty;
			int[] array = segment;
			for (int i = 0; i < array.Length; i++)
			{
				int num = array[i];
				text += element[num];
			}
			return text;
		}
	}
}
