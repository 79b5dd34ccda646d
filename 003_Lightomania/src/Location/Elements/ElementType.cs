/*
 * Holds one level element's placement data (id, position, rotation, size, flip flag, unique id)
 * and reads typed values from its string custom properties.
 */
using System;
using System.Collections.Generic;

namespace Lightomania.Location.Elements
{
    public class ElementType
    {
        public string id;
        public float x;
        public float y;
        public float r;
        public float w;
        public float h;
        public bool f;
        public string uid;

        public Dictionary<string, string> customProperties;


        public ElementType()
        {
        }


        public bool readCustomBool(string name, bool defValue = false)
        {
            string result;
            // Only the spellings true, TRUE and True count as true; any other stored value, such
            // as yes, returns false rather than defValue.
            if (customProperties.TryGetValue(name, out result))
                return result == "true" || result == "TRUE" || result == "True";

            return defValue;
        }


        public int readCustomInt(string name, int defValue = 0)
        {
            string result;
            if (customProperties.TryGetValue(name, out result))
                return Convert.ToInt32(result);

            return defValue;
        }
    }
}
