
/*
 * Holds physics tag names as static readonly strings. Because they are not const, they are read at
 * runtime and can't be used as switch case labels or attribute arguments.
 */
namespace Lightomania.Location.Data
{
	internal class PhysicsTag
	{
		public static readonly string CHAR_RED = "char_red";
		public static readonly string CHAR_PURPLE = "char_purple";
		public static readonly string CAR_FIRE = "car_fire";
		public static readonly string LAMP = "lamp";
		public static readonly string THORN = "thorn";
		public static readonly string STICKY = "sticky";
		public static readonly string COMMON = "common";
		public static readonly string FAKE_CHAR = "fake_char";
		public static readonly string SAUCEPAN = "saucepan";
		public static readonly string FLASH = "flash";
		public static readonly string ROPE = "rope";
		public static readonly string TOUCH_AREA = "touch";
		public static readonly string LASER_ROUTER = "laser_router";
		public static readonly string LASER_SENSOR = "laser_sensor";
		public static readonly string CAMERA_VIEW = "cameraView";

		public string name;

		/// <summary>
		/// The constructor is private, so only code inside this class can create an instance
		/// carrying a name.
		/// </summary>
		private PhysicsTag(string name)
		{
			this.name = name;
		}
	}
}
