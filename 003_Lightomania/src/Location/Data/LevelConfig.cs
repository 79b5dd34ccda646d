using System.Collections.Generic;
using Lightomania.Location.Elements;

namespace Lightomania.Location.Data {
	/// <summary>
	/// The layout of one level as LevelRepository reads it: its elements in file order and the
	/// jump limit for the super bonus.
	/// </summary>
	public class LevelConfig {
		public int maxJumps;
		public List<ElementType> elements = new List<ElementType>();
	}
}
