/*
 * Gives subclasses static access to the current GameLocation singleton, read anew on each use.
 */
using Lightomania.Abstracts;

namespace Lightomania.Location.Abstracts
{
	public abstract class LocContext : AppContext
	{
		protected static GameLocation loc
		{
			get { return GameLocation.instance; }
		}
	}
}
