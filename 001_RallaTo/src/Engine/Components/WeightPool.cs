using System.Collections.Generic;
using RallaTo.Common.Utils;

namespace RallaTo.Engine.Components
{
	/// <summary>
	/// Picks one of its objects at random, each with a chance proportional to its weight.
	/// </summary>
	public class WeightPool<T>
	{
		private readonly List<T> _objects = new List<T>();
		private readonly List<int> _weights = new List<int>();
		private readonly int _totalWeight;

		public WeightPool(Dictionary<T, int> weights)
		{
			foreach (var pair in weights)
			{
				if (pair.Value <= 0)
					continue;
				_objects.Add(pair.Key);
				_weights.Add(pair.Value);
				_totalWeight += pair.Value;
			}
		}

		public T acquireObject()
		{
			if (_totalWeight == 0)
				return default(T);
			int value = RandomUtil.randomInt(0, _totalWeight - 1);
			for (int i = 0; i < _objects.Count; i++)
			{
				value -= _weights[i];
				if (value < 0)
					return _objects[i];
			}
			return _objects[_objects.Count - 1];
		}
	}
}
