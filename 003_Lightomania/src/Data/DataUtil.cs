/*
 * Helpers for the persistence code: a JSON reader that turns any exception into a false result,
 * and a converter from version strings to decimals used to record the last installed version.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using RallaTo.Common.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Lightomania.Data
{
    public class DataUtil
    {
        static readonly Logger _logger =
            Logger.create<DataUtil>();

        public static bool readJson<T>(string data, out T output)
        {
            bool result = false;
            // output is default(T) whenever false is returned, so callers must check the result
            // before using it.
            output = default(T);
            try
            {
                output = JsonConvert.DeserializeObject<T>(
                    data, new IsoDateTimeConverter());
                result = true;
            }
            catch (Exception ex)
            {
                _logger.error(ex.Message);
            }

            return result;
        }

        public static decimal getVersionNum(string version)
        {
            string versionNum = version;
            // Keeps the first dot as the decimal point and strips every non-digit on either side.
            // For example, "1.2.3" splits into "1" and "23", giving 1.23, while "v2" has no dot
            // and gives 2.
            if (versionNum.Contains("."))
            {
                string lastSubVersionNum = Regex.Replace(
                    versionNum.Substring(versionNum.IndexOf(".", StringComparison.Ordinal) + 1), @"\D", string.Empty);
                string otherVersioNum = Regex.Replace(
                    versionNum.Substring(0, Math.Max(versionNum.IndexOf(".", StringComparison.Ordinal), 0)), @"\D", string.Empty);
                versionNum = otherVersioNum + "." + lastSubVersionNum;
            }
            else
            {
                versionNum = Regex.Replace(versionNum, @"\D", string.Empty);
            }

            // InvariantCulture makes the dot parse as the decimal separator whatever the device
            // locale is.
            return Convert.ToDecimal(versionNum, CultureInfo.InvariantCulture);
        }
    }
}
