/*
 * A dictionary pairing each tweened property with the holder of its start and end values.
 */
using System.Collections.Generic;
using RallaTo.Common.Utils;

namespace RallaTo.Motion
{
    internal class TweenPropertyMap: Dictionary<ITweenProperty, TweenDataHolder>
    {
        public TweenPropertyMap(int capacity): base(capacity)
        {
        }
        
    }
}
