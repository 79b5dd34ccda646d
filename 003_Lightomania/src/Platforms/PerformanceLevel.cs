namespace Lightomania.Platforms
{
	/// <summary>
	/// What the device can draw, from 0 (weakest) to 2: effects and details are switched on from a
	/// given level up.
	/// </summary>
	public abstract class PerformanceLevel
	{
		public const int MAX_LEVEL = 2;

		public int level { get; protected set; }

		public bool isLevelEnought(int minLevel)
		{
			return level >= minLevel;
		}
	}
}
