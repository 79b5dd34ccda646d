/*
 * Six game states; ACTIVE is zero and so is the default.
 */
namespace Lightomania.Location {
	public enum GameState {
		ACTIVE,
		INACTIVE,
		LOSE,
		GOAL,
		PAUSED,
		DISPOSING,
	}

}
