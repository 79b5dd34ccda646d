/*
 * Enumerates target platforms; WINDOWS_PHONE takes the next implicit value, 2.
 */
namespace Lightomania.Data {

	public enum PlatformOS {
		IOS = 0,
		ANDROID = 1,
		WINDOWS_PHONE,

	}

}
