/*
 * Two character kinds, RED and PURPLE, with implicit values 0 and 1.
 */
namespace Lightomania.Location.Elements.Char {
	public enum CharType {
		RED,
		PURPLE,
	}

}
