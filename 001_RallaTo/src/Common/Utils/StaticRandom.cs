/*
 * Repeatable pseudo-random floats. One 256-value table is filled from RandomUtil once per process,
 * and each instance reads it in order from a start index set by its seed. Instances with the same
 * seed therefore give the same sequence within a run, and every sequence repeats after 256 values.
 */
namespace RallaTo.Common.Utils
{
	public class StaticRandom
	{
		private const int VALUES_COUNT = 256;
		private static float[] _values;
		private int _seed;
		private int _currentIndex;
		static StaticRandom()
		{
			StaticRandom._values = new float[VALUES_COUNT];
			for (int i = 0; i < VALUES_COUNT; i++)
			{
				StaticRandom._values[i] = RandomUtil.randomFloat();
			}
		}
		public StaticRandom()
		{
			this.seed = 0;
		}
		public StaticRandom(int seed)
		{
			this.seed = seed;
		}
		/// <summary>
		/// Advances before reading, so after reset with seed 5 the first value comes from entry 6.
		/// </summary>
		public float nextFloat()
		{
			this._currentIndex = StaticRandom._values.nextIndex<float>(this._currentIndex);
			return StaticRandom._values[this._currentIndex];
		}
		public float nextFloat(float min, float max)
		{
			return min + this.nextFloat() * (max - min);
		}
		public void randomizeSeed()
		{
			this.seed = RandomUtil.randomInt(0, 255);
		}
		public void reset()
		{
			this._currentIndex = this._seed % VALUES_COUNT;
		}
		public int seed
		{
			get
			{
				return this._seed;
			}
			set
			{
				this._seed = value;
				this.reset();
			}
		}
	}
}
