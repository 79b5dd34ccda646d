namespace RallaTo.Engine.Data
{
	/// <summary>
	/// An angle in radians shared by reference, like Position.
	/// </summary>
	public class Rotation
	{
		public double angle;

		public Rotation()
		{
		}

		public Rotation(double angle)
		{
			this.angle = angle;
		}
	}
}
