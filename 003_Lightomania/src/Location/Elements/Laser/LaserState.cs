/*
 * Four laser states; default(LaserState) is START_ANIMATION_PLAYED, not DEFAULT.
 */
namespace Lightomania.Location.Elements.Laser {
	public enum LaserState {
		START_ANIMATION_PLAYED,
		ACTIVE,
		CHAR_REACHED_GOAL,
		DEFAULT,
	}

}
