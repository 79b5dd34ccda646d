/*
 * Base for commands that run through execute and reach shared app state through AppContext's
 * static accessors.
 */
using RallaTo.Common.Commands;

namespace Lightomania.Abstracts {
	public abstract class AppCommand : AppContext, ICommand {
		public abstract void execute();
	}
}
