/*
 * Bundles tag and surfaceType strings with an arbitrary userData object.
 */
namespace Lightomania.Physics {
	public struct FixtureData {

		public string tag;
		public string surfaceType;
		public object userData;

	}

}
