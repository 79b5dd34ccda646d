/*
 * Turns a version string into a decimal of the form major.minor. It returns 0 and logs an error
 * when no number is found or the result cannot be parsed.
 */
using System;
using System.Text.RegularExpressions;
using RallaTo.Common.Logging;
using System.Globalization;

namespace RallaTo.Platforms
{
    public static class PlatformUtil
    {
		private static readonly Logger _logger = Logger.create("PlatformUtil");
		
		public static decimal getDecimalVersion(string strVersion)
		{
			// Takes the first run of digits, an optional dot and any digits after it: "10.3.1"
			// gives "10" and "3", which become 10.3.
			var pattern = new Regex(@"(\d+)\.{0,1}(\d*)");
			var matcher = pattern.Match(strVersion);
			if (!matcher.Success)
			{
				_logger.errorFormat("Cannot parse OS version: {0}", strVersion);
				return 0;
			}

			var major = matcher.Groups.Count < 1 ? "0" : matcher.Groups[1].Value;
			var minor = matcher.Groups.Count < 2 ? "0" : matcher.Groups[2].Value;
			var fullVersion = major + '.' + minor;

			decimal result;
            if (!decimal.TryParse(fullVersion, NumberStyles.Number, CultureInfo.InvariantCulture, out result))
			{
				_logger.errorFormat("Cannot parse OS version: {0}", strVersion);
			}
			return result;
		}
    }
}
