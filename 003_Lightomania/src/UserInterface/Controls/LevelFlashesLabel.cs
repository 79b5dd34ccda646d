/*
 * Shows three flash animations in a row and plays the first flashCount of them, each once.
 */
using RallaTo.Display;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Microsoft.Xna.Framework;
using RallaTo.Display.Utils;
using Lightomania.Display;
using System.Collections.Generic;

namespace Lightomania.UserInterface.Controls
{
    internal class LevelFlashesLabel : AppControl
    {
        private List<MovieClip> _flashes = new List<MovieClip>();

        private const int SPACING = 0;

        private int _flashCount;

        public LevelFlashesLabel()
        {
            construct();
        }

        private void construct()
        {
            for (int i = 0; i < 3; ++i)
            {
                var flash = new MovieClip(LocBundle.loc_flash_activation);
                // The spacing uses the unscaled width times 0.8, matching the 0.8 scale; a width
                // of 50 puts the flashes at x = 0, 40 and 80.
                flash.position = new Vector2(flash.width * 0.8f * i, 0);
                flash.scaleXY = 0.8f;
                _flashes.Add(flash);


                addChild(flash);
            }

            updateState();
        }

        private void updateState()
        {
            for (int i = 0; i < 3; ++i)
            {
                // Only flashes below the count that are still on frame 0 are started; lowering the
                // count does not rewind any, and counts above 3 act like 3.
                if (_flashCount > i && _flashes[i].currentFrame == 0)
                {
                    AnimationUtil.playToEnd(_flashes[i]);
                }
            }
        }

        public int flashCount
        {
            get { return _flashCount; }
            set 
            { 
                _flashCount = value;
                updateState();
            }
        }
    }
}
