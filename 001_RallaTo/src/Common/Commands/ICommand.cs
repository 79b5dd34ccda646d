/*
 * A minimal command contract with one parameterless execute method and no result.
 */
namespace RallaTo.Common.Commands
{
    public interface ICommand
    {
        void execute();
    }
}
