/*
 * Base for location commands: subclasses implement execute and gain static location access.
 */
using RallaTo.Common.Commands;

namespace Lightomania.Location.Abstracts
{
	abstract class LocCommand : LocContext, ICommand
	{
		public abstract void execute();
	}
}
