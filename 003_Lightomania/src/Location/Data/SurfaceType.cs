/*
 * Names surface kinds as string constants; since they are const, their values are copied into
 * calling code at compile time.
 */
namespace Lightomania.Location.Data
{
	internal class SurfaceType
	{
		public const string WOOD = "wood";
		public const string CUBE_WOOD = "cubeWood";
		public const string FLOOR = "floor";
		public const string METAL = "metal";
		public const string TIN = "tin";
		public const string PAPER = "paper";
		public const string STICKY = "sticky";
		public const string GOLD = "gold";

		public string name;

		private SurfaceType(string name)
		{
			this.name = name;
		}
	}
}
