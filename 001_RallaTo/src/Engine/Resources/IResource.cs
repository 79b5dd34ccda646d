/*
 * A loadable resource contract with its owning bundle, a path, a loaded flag, and load and unload
 * calls.
 */
namespace RallaTo.Engine.Resources
{
    public interface IResource
    {
        ResourceBundle bundle { get; set; }

        string path { get; set; }

        bool isLoaded { get; set; }

        void load();

        void unload();
	}
}
