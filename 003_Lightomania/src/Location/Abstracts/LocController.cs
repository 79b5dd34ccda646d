/*
 * Base component for location logic that gives subclasses static shortcuts to the location,
 * application and app data singletons, plus small Vector2 helpers. The shortcuts read the
 * singletons on each access rather than caching them.
 */
using RallaTo.Engine.Core;
using Lightomania.Data;
using Lightomania.Location.Elements.Char;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Abstracts
{
	public abstract class LocController : Component
	{
		/// <summary>
		/// Copied from LocConstants when the type is initialized.
		/// </summary>
		public readonly static int LOC_WIDTH = LocConstants.LOC_WIDTH;
		public readonly static int LOC_HEIGHT = LocConstants.LOC_HEIGHT;

		protected LocController()
		{
		}

		protected static GameLocation loc
		{
			get { return GameLocation.instance; }
		}

		protected static Application app
		{
			get { return Application.instance; }
		}

		protected static AppData appData
		{
			get { return Application.instance.data; }
		}

		public CharEntity getOtherChar(CharEntity current)
		{
			// Any type other than PURPLE maps to the purple character.
			return current.type == CharType.PURPLE ? loc.charRed : loc.charPurple;
		}

		public static Vector2 V(float x, float y)
		{
			return new Vector2(x, y);
		}

		/// <summary>
		/// The double overloads narrow each value to float.
		/// </summary>
		public static Vector2 V(double x, double y)
		{
			return new Vector2((float)x, (float)y);
		}

		public static Vector2 Vx(float x)
		{
			return new Vector2(x, 0);
		}

		public static Vector2 Vx(double x)
		{
			return new Vector2((float)x, 0);
		}

		public static Vector2 Vy(float y)
		{
			return new Vector2(0, y);
		}

		public static Vector2 Vy(double y)
		{
			return new Vector2(0, (float)y);
		}
	}
}
