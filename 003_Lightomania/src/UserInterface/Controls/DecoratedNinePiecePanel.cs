/*
 * A nine-slice panel with an extra decoration clip attached as a child.
 */
using RallaTo.Display;
using Lightomania.Abstracts;
using Microsoft.Xna.Framework;
using Lightomania.Bundles;
using RallaTo.Display.Utils;
using Microsoft.Xna.Framework.Graphics;
using Lightomania.Display;
using RallaTo.UserInterface.Controls;
using RallaTo.Engine.Resources;


namespace Lightomania.UserInterface.Controls
{
    class DecoratedNinePiecePanel : Slice9Panel
    {
        private DisplayContainer _decorContainer;

        public DecoratedNinePiecePanel(SpriteResource partsRes, MovieClipResource decorResource)
            : base(partsRes)
        {
            // The clip is created and attached but never played here.
            _decorContainer = new MovieClip(decorResource);
            _decorContainer.parent = this;
        }
    }
}
