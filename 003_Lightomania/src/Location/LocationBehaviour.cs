/*
 * Three location behaviours; GAME_PLAY is zero and so is the default.
 */
namespace Lightomania.Location {

	public enum LocationBehaviour {
		GAME_PLAY,
		TUTORIAL_WRITE,
		TUTORIAL_READ,
	}

}
