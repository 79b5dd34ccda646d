/*
 * Plays a sprite animation once and removes itself when playback ends. On dispose, it clears its
 * resource and layer and returns itself to the static pool so later effects reuse the object.
 */
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;
using Lightomania.Location.Actions;

namespace Lightomania.Location.Components {

	internal class BitmapEffect : SpriteRenderer {


		protected override void onInitialize() {
			playCompleteHandler = CommonActions.removeElement;
			AnimationUtil.playToEnd( this );
		}


		protected override void onDispose() {
			resource = null;
			layer = null;
			base.onDispose();
			// Returning to the pool comes last, after the resource and layer references have been
			// cleared.
			pool.putObject( this );
		}


		public static readonly ObjectPool<BitmapEffect> pool = new ObjectPool<BitmapEffect>() { objectFactory = create };


		private static BitmapEffect create() {
			return new BitmapEffect();
		}


	}

}
