using System.Collections.Generic;
using Lightomania.Location.Input;

namespace Lightomania.Data.Repository {
	/// <summary>
	/// Recorded touches of one level's walkthrough, in frame order. A level without a recording has
	/// an empty list.
	/// </summary>
	public class WalkthroughConfig {
		public List<LocInputState> data = new List<LocInputState>();

		public bool isEmpty {
			get { return data.Count == 0; }
		}
	}
}
