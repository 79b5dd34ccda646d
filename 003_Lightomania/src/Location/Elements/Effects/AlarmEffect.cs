/*
 * Shows an alarm overlay of four animated corner clips and plays an alarm sound while the
 * component is alive. The constructor builds all four clips from one resource, mirrors three of
 * them with negative scales and pins each one to a corner of the location. onInitialize starts the
 * animations and the sound, and onDispose stops them and fades the sound out. Corner positions
 * read GameLocation.instance during construction, so a location must already exist at that point.
 */
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Core;
using RallaTo.Engine.Resources;
using Lightomania.Bundles;
using Microsoft.Xna.Framework;
using RallaTo.Engine.Renderers;

namespace Lightomania.Location.Elements.Effects
{
    class AlarmEffect : Component
    {
        /// <summary>
        /// One renderer per corner; all four share the same clip resource and differ only in
        /// mirroring and position.
        /// </summary>
        private MovieClipRenderer _leftTopCorner;
        private MovieClipRenderer _rightTopCorner;
        private MovieClipRenderer _leftBottomCorner;
        private MovieClipRenderer _rightBottomCorner;

        public AlarmEffect(MovieClipResource resource, DisplayContainer container, Vector2 locSize)
        {
            _leftTopCorner = new MovieClipRenderer(resource);
            _rightTopCorner = new MovieClipRenderer(resource);
            _leftBottomCorner = new MovieClipRenderer(resource);
            _rightBottomCorner = new MovieClipRenderer(resource);
            _leftTopCorner.layer = container;
            _rightTopCorner.layer = container;
            _leftBottomCorner.layer = container;
            _rightBottomCorner.layer = container;
            // Every corner is drawn at double size, and a negative scale on an axis mirrors the
            // clip, so one corner artwork faces inward at all four corners.
            _leftTopCorner.scaleXY = 2;
            _rightTopCorner.scaleX = -2;
            _rightTopCorner.scaleY = 2;
            _leftBottomCorner.scaleX = 2;
            _leftBottomCorner.scaleY = -2;
            _rightBottomCorner.scaleX = -2;
            _rightBottomCorner.scaleY = -2;
            addComponent(_leftTopCorner);
            addComponent(_rightTopCorner);
            addComponent(_leftBottomCorner);
            addComponent(_rightBottomCorner);
            // Corners sit at the location bounds shifted back by the content offset; e.g. locSize
            // (800, 480) with offset (40, 0) puts the right-bottom clip at (760, 480).
            _leftTopCorner.position = -loc.contentOffset;
            _rightTopCorner.position = new Vector2(locSize.X, 0) - loc.contentOffset;
            _leftBottomCorner.position = new Vector2(0, locSize.Y) - loc.contentOffset;
            _rightBottomCorner.position = new Vector2(locSize.X, locSize.Y) - loc.contentOffset;
        }

        protected override void onInitialize()
        {
            AnimationUtil.play(_leftTopCorner);
            AnimationUtil.play(_rightTopCorner);
            AnimationUtil.play(_leftBottomCorner);
            AnimationUtil.play(_rightBottomCorner);

            SoundHelper.playShort(SoundRes.laser_camera_alarm);
        }

        protected override void onDispose()
        {
            AnimationUtil.stop(_leftTopCorner);
            AnimationUtil.stop(_rightTopCorner);
            AnimationUtil.stop(_leftBottomCorner);
            AnimationUtil.stop(_rightBottomCorner);

            SoundHelper.fadeOutAndStop(SoundRes.laser_camera_alarm);
        }

        private GameLocation loc
        {
            get { return GameLocation.instance; }
        }
    }
}
