namespace Lightomania.Location.Controllers
{
	/// <summary>
	/// Step animations for StepAnimatorBase: the step (1 or 2) shown at each engine step.
	/// </summary>
	public static class StepAnimations
	{
		/// <summary>
		/// A lamp flickering on: dark (2), a few short flashes of light (1), then lit for good.
		/// </summary>
		public static readonly int[] turnOnLamp = {
			2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
			1, 1, 1, 2, 2, 2, 2, 2, 2, 2,
			1, 1, 2, 2, 2, 2, 1, 1, 1, 1,
			1, 2, 2, 2, 1, 1, 1, 1, 1, 1
		};
	}
}
