using System;
using System.IO;
using Microsoft.Xna.Framework.Media;

namespace RallaTo.Engine.Resources
{
    /// <summary>
    /// A music track, &lt;path&gt;.ogg under the content root, played through MediaPlayer.
    /// </summary>
    public class MusicResource : ResourceBase
    {
        private Song _song;

        public MusicResource(string path) : base(path)
        {
        }

        public override void load()
        {
            if (!ResourceManager.musicEnabled)
                return;
            var file = Path.GetFullPath(ResourceManager.getFullPath(path + ".ogg"));
            _song = Song.FromUri(path, new Uri(file));
        }

        public override void unload()
        {
            if (_song != null)
                _song.Dispose();
            _song = null;
        }

        /// <summary>
        /// Null while music is off.
        /// </summary>
        internal Song song
        {
            get { ensureLoaded(); return _song; }
        }
    }
}
