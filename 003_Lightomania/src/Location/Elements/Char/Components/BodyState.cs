/*
 * Two body states; SLEEP is zero and so is the default.
 */
namespace Lightomania.Location.Elements.Char.Components {
	public enum BodyState {
		SLEEP,
		WAKE,
	}

}
