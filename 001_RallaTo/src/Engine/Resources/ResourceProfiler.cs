/*
 * Accumulates named wall-clock timings. Start and stop on the same key resume and pause one
 * Stopwatch, so repeated pairs add up. printAll logs every total in milliseconds, with keys sorted
 * using the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using RallaTo.Common.Logging;

namespace RallaTo.Engine.Resources
{
    public class ResourceProfiler
    {
        private static readonly Logger _logger = Logger.create<ResourceProfiler>();
        private readonly Dictionary<string, Stopwatch> _items = new Dictionary<string, Stopwatch>();

        public void start(string key)
        {
            Stopwatch timer;
            // The first start for a key creates its timer; later starts resume that same timer.
            if (!_items.TryGetValue(key, out timer))
            {
                timer = new Stopwatch();
                _items[key] = timer;
            }
            timer.Start();
        }

        public void stop(string key)
        {
            Stopwatch timer;
            // Stopping a key that was never started does nothing.
            if (_items.TryGetValue(key, out timer))
                timer.Stop();
        }

        public void printAll()
        {
            var lines = new StringBuilder("ResourcePrifiler:\n");
            var keys = _items.Keys.ToList();
            keys.Sort(StringComparer.InvariantCulture);
            foreach(var key in keys)
                lines.AppendFormat("{0, 12}: {1}\n", _items[key].ElapsedMilliseconds, key);
            _logger.infoFormat("{0}", lines);
        }
    }
}
