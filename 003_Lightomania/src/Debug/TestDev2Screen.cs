/*
 * Test screen that, once added, shows the main-menu background and a location sprite at (200, 200)
 * drawn with additive blending. It also places a particle emitter at (300, 300). Its assets come
 * from the location and main-menu bundles set in the constructor.
 */
using Lightomania.Abstracts;
using Lightomania.Bundles;
using RallaTo.Display;
using RallaTo.Engine.Resources;
using Microsoft.Xna.Framework.Graphics;
using RallaTo.Engine.Particles;

namespace Lightomania.Debug {
	internal class TestDev2Screen : AppScreen {
		public TestDev2Screen() {
			bundles = new ResourceBundle[]
				{
					AppBundles.location,
					AppBundles.mainMenu,
				};
		}

		override protected void onAdd() {
			createContent();
		}

		private void createContent() {
			Sprite backSprite = new Sprite(Lightomania.Bundles.MainMenuBundle.back);
			backSprite.parent = this;

			Sprite burnSprite = new Sprite(Lightomania.Bundles.LocBundle.sticky_round_front);
			burnSprite.position = V(200f, 200f);
			burnSprite.parent = this;
			DrawOptions drawOptions = new DrawOptions();
			drawOptions.blendState = BlendState.Additive;
			burnSprite.drawOptions = drawOptions;

			ParticlesEmitter emitter = ParticlesEmitter.create(CommonParticles.main_name_appear);
			emitter.position = V(300f, 300f);
			emitter.parent = this;
		}
	}
}
