// Stands in for Java.Lang and Java.Util (Xamarin.Android's Java bindings): a boxed long and a locale.
namespace Java.Lang
{
	public class Long
	{
		public Long(long value)
		{
			Value = value;
		}

		public long Value { get; private set; }
	}
}

namespace Java.Util
{
	public class Locale
	{
		public Locale(string language)
		{
			Language = language;
		}

		public string Language { get; private set; }
	}
}
