/*
 * Leak check for objects that are expected to die. trackObject keeps a weak reference to each
 * item. collectAndTest calls Stage.collectMemory, logs each tracked object still alive as an error
 * and drops the ones already collected. Both methods hold the same lock, so tracking and testing
 * from different threads do not interleave.
 */
using RallaTo.Common.Logging;
using RallaTo.Display;
using System;
using System.Collections.Generic;
using RallaTo.Common;
namespace RallaTo.Common.Utils
{
	public class MemoryLeakController
	{
		private static readonly List<WeakReference> _references = new List<WeakReference>(32);
		private static readonly object _lock = new object();
		private static readonly Logger _logger = Logger.create<MemoryLeakController>();
		public static void trackObject(object item)
		{
			object obj = MemoryLeakController._lock;
			lock (obj)
			{
				MemoryLeakController._references.Add(new WeakReference(item));
			}
		}
		public static void collectAndTest()
		{
			object obj = MemoryLeakController._lock;
			lock (obj)
			{
				Stage.collectMemory("MemoryLeakController");
				// Walks backwards so RemoveAt does not shift entries that are still to be visited.
				for (int i = MemoryLeakController._references.Count - 1; i >= 0; i--)
				{
					WeakReference weakReference = MemoryLeakController._references[i];
					if (weakReference.IsAlive)
					{
						MemoryLeakController._logger.errorFormat("{0} ({1})", new object[]
						{
							weakReference.Target.GetType().Name,
							weakReference.Target
						});
					}
					else
					{
						MemoryLeakController._references.RemoveAt(i);
					}
				}
			}
		}
	}
}
