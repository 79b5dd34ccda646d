using System.IO;
using System.Xml.Linq;

namespace RallaTo.Engine.Resources
{
    public static class ResourceHelper
    {
        public static bool assetExists(string fullPath)
        {
            return File.Exists(fullPath);
        }

        public static XDocument readXml(string fullPath)
        {
            return XDocument.Load(fullPath);
        }

        /// <summary>
        /// Returns the resource path with the first extension whose file exists, trying
        /// currentExt first and remembering the one found in it; null when none exists.
        /// </summary>
        public static string getAssetFileName(string path, ref string currentExt, string[] extensions)
        {
            if (assetExists(ResourceManager.getFullPath(path + currentExt)))
                return path + currentExt;

            foreach (var ext in extensions)
            {
                if (assetExists(ResourceManager.getFullPath(path + ext)))
                {
                    currentExt = ext;
                    return path + ext;
                }
            }
            return null;
        }
    }
}
