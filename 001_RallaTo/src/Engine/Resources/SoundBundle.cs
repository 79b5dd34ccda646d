/*
 * Extends a resource bundle with optional per-sound durations, read from an XML description file
 * before the bundle's resources load. SoundResource asks getSoundDuration during its own load, so
 * loadResources fills the table before it calls the base.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using RallaTo.Common.Utils;
using Microsoft.Xna.Framework.Audio;


namespace RallaTo.Engine.Resources
{
    public class SoundBundle: ResourceBundle
    {
        private string _bundleDescriptionPath;
        private Dictionary<string, int> _soundDurations;

        public SoundBundle(string name, string bundleFileDescriptionPath):base(name)
        {
            _bundleDescriptionPath = bundleFileDescriptionPath;
        }

        protected override void loadResources()
        {
            // The file is read at most once; a null path means either no file was given or it was
            // already found missing.
            if (_bundleDescriptionPath != null && _soundDurations == null)
                tryLoadBundleInfo();

            base.loadResources();
        }

        private void tryLoadBundleInfo()
        {
            var fullPath = ResourceManager.getFullPath(_bundleDescriptionPath);
            if (!ResourceHelper.assetExists(fullPath))
            {
                // Clearing the path stops later loads from probing for the file again.
                _bundleDescriptionPath = null;
                return;
            }

            _soundDurations = new Dictionary<string, int>();
    
            var desc = ResourceHelper.readXml(fullPath);
            IEnumerable<XElement> sounds = desc.Root.Elements();
            foreach (var soundInfo in sounds)
            {
                // Durations are rounded up to whole units, so 1.2 becomes 2; a repeated id makes
                // Add throw.
                _soundDurations.Add((string)soundInfo.Attribute("id"), 
                    (int)Math.Ceiling((float)soundInfo.Attribute("duration")));
            }
        }

        internal int getSoundDuration(string filePath)
        {
            
            if (_soundDurations == null)
                return 0;

            // The lookup uses only the file name, extension included; unknown names and a missing
            // table both give 0.
            string fileName = Path.GetFileName(filePath);
            int duration;
            _soundDurations.TryGetValue(fileName, out duration);
            return duration;
        }
    }
}
