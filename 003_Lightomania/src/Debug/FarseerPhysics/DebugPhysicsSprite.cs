/*
 * Draws the physics world's shapes and joints over the game through Farseer's DebugViewXNA. Setup
 * is deferred until the sprite is added to the stage, because it needs the graphics device, the
 * root scale and the current location's world.
 */
using RallaTo.Display;
using FarseerPhysics;
using Lightomania.Location;
using Lightomania.Physics;
using Microsoft.Xna.Framework;

namespace Lightomania.Debug.FarseerPhysics {
    internal class DebugPhysicsSprite : DisplayObject {
        
        private DebugViewXNA _debugView;
        private PhysicsWorld _physicsWorld;
        private Matrix _projection;
        private Matrix _view;

        public DebugPhysicsSprite() {
            addedToStageEvent += onAdd;
            drawOptions = DrawOptions.SHAPE;
        }
        
        protected static GameLocation loc { get { return GameLocation.instance; } }

        protected void onAdd(DisplayObject displayObject) {
            // Pixel-space orthographic projection with y running down: top is 0 and bottom is the
            // viewport height.
            _projection = Matrix.CreateOrthographicOffCenter(0f, Stage.graphicsDevice.Viewport.Width, Stage.graphicsDevice.Viewport.Height, 0f, 0f, 1f);
            _view = Matrix.Identity;
            _physicsWorld = GameLocation.instance.world;

            // View scaling converts physics units to screen pixels: a root scale of 0.5 and a
            // worldScale of 64 give 32 pixels per unit.
            float scale = Stage.root.scale.X * _physicsWorld.worldScale;
            _view.M11 = scale;
            _view.M22 = scale;
            _view.M33 = 1f;

            _debugView = new DebugViewXNA(GameLocation.instance.world.boxWorld);
            _debugView.AppendFlags(global::FarseerPhysics.DebugViewFlags.Shape);
            _debugView.AppendFlags(global::FarseerPhysics.DebugViewFlags.Joint);
            _debugView.DefaultShapeColor = Color.White;
            _debugView.SleepingShapeColor = Color.LightGray;
            _debugView.LoadContent(Stage.graphicsDevice, null);
            
        }

        /// <summary>
        /// Toggles one debug-view flag: removes it when all its bits are set, otherwise adds it.
        /// </summary>
        private void EnableOrDisableFlag(global::FarseerPhysics.DebugViewFlags flag) {
            if ((_debugView.Flags & flag) == flag) {
                _debugView.RemoveFlags(flag);
            } else {
                _debugView.AppendFlags(flag);
            }
        }

        /// <summary>
        /// Uses the matrices and debug view built in onAdd, so it relies on onAdd having run first.
        /// </summary>
        override public void draw() {
		    _debugView.RenderDebugData(ref _projection, ref _view);
        }
    }
}
