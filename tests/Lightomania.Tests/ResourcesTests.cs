/*
 * Checks the resource layer against a temporary content root. It covers atlas bundles giving
 * sprite frames, points and movie clip frames, unloading and reloading, particle emitters, and
 * loading when sound hardware fails. withContent points ResourceManager.contentRoot at a fresh
 * folder, runs the test body on the game thread, then restores the root and deletes the folder.
 * loadAtlasTestBundle writes a 16×8 white PNG and the XML description and adds AtlasTestBundle.
 * Each test removes its bundle in a finally block.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using RallaTo.Display;
using RallaTo.Engine.Particles;
using RallaTo.Engine.Resources;
using Xunit;

namespace Lightomania.Tests {
	public class ResourcesTests {
		/// <summary>
		/// Each path here matches a res entry in ATLAS_DESCRIPTION, except whole, which has none.
		/// The clip depends on whole, then box. The sparks pex file is written by one test, and the
		/// nothing pex file is never written.
		/// </summary>
		public class AtlasTestBundle : ContentBundle {
			public static readonly SpriteResource box = new SpriteResource("ui/AtlasTestBundle/box");
			public static readonly SpriteResource whole = new SpriteResource("ui/AtlasTestBundle/whole");
			public static readonly MovieClipResource clip = new MovieClipResource("ui/AtlasTestBundle/clip") { depends = () => new object[] { whole, box } };
			public static readonly ParticleResource sparks = new ParticleResource("particles/sparks", box);
			public static readonly ParticleResource nothing = new ParticleResource("particles/nothing", box);
		}

		/// <summary>
		/// box has two frames at scale 2 and a point. clip has a point, two named instances and two
		/// clipFrames, each placing both instances.
		/// </summary>
		const string ATLAS_DESCRIPTION =
			"<bundle>" +
			"<res path=\"ui/AtlasTestBundle/box\" scale=\"2\">" +
			"<frame x=\"0\" y=\"0\" w=\"8\" h=\"8\" ax=\"4\" ay=\"4\"/><frame x=\"8\" y=\"0\" w=\"8\" h=\"4\" ax=\"0\" ay=\"1\"/>" +
			"<point name=\"p_socket\" x=\"3\" y=\"-5.5\"/></res>" +
			"<res path=\"ui/AtlasTestBundle/clip\" scale=\"1\">" +
			"<point name=\"p_label\" x=\"1\" y=\"2\"/>" +
			"<instance name=\"mcBox\" res=\"1\"/><instance name=\"back\" res=\"0\"/>" +
			"<clipFrame><place x=\"10\" y=\"20\"/><place x=\"0\" y=\"0\"/></clipFrame>" +
			"<clipFrame><place x=\"30\" y=\"40\" r=\"1.5\" sx=\"2\" sy=\"0.5\"/><place x=\"5\" y=\"6\"/></clipFrame>" +
			"</res></bundle>";

		static AtlasTestBundle loadAtlasTestBundle(string root) {
			writeWhitePng(Path.Combine(root, "graphics/AtlasTestBundle.png"), 16, 8);
			File.WriteAllText(Path.Combine(root, "graphics/AtlasTestBundle.xml"), ATLAS_DESCRIPTION);
			var bundle = new AtlasTestBundle();
			ResourceManager.addBundle(bundle, () => {});
			return bundle;
		}

		[Fact]
		public void contentBundleGivesSpritesFramesAndPointsAndReloads() {
			withContent(root => {
				var bundle = loadAtlasTestBundle(root);
				try {
					var box = AtlasTestBundle.box;
					Assert.Equal(2, box.frames.Length);
					Assert.Equal(new Rectangle(8, 0, 8, 4), box.frames[1].textureBounds);
					Assert.Equal(new Point(0, 1), box.frames[1].textureAnchor);
					// The first frame is 8×8 at scale 2, which gives a size of 16×16.
					Assert.Equal(new Point(16, 16), box.size);
					Assert.Equal(new Vector2(3, -5.5f), box.points["p_socket"]);
					// The frames share the bundle's single atlas texture.
					Assert.Same(bundle.texture, box.frames[0].texture);
					// No description: one frame over the whole atlas.
					Assert.Equal(new Rectangle(0, 0, 16, 8), AtlasTestBundle.whole.frames[0].textureBounds);

					var atlas = bundle.texture;
					// Removing the bundle unloads box and disposes the atlas. Adding it again
					// loads a new texture and reads the points again.
					ResourceManager.removeBundle(bundle);
					Assert.False(box.isLoaded);
					Assert.True(atlas.IsDisposed);

					ResourceManager.addBundle(bundle, () => {});
					Assert.True(box.isLoaded);
					Assert.False(box.frames[0].texture.IsDisposed);
					Assert.Equal(new Vector2(3, -5.5f), box.points["p_socket"]);
				}
				finally {
					ResourceManager.removeBundle(bundle);
				}
			});
		}

		[Fact]
		public void clipGetsItsChildrenAndTheirPlacesPerFrame() {
			withContent(root => {
				var bundle = loadAtlasTestBundle(root);
				try {
					var clip = new MovieClip(AtlasTestBundle.clip);
					// Two clipFrames give totalFrames 2. Each instance's res indexes the clip's
					// depends list, so res 1 is box (mcBox, child 0) and res 0 is whole (child 1).
					Assert.Equal(2, clip.totalFrames);
					Assert.Equal(new Vector2(1, 2), AtlasTestBundle.clip.points["p_label"]);
					Assert.Equal(2, clip.numChildren);
					var box = Assert.IsType<Sprite>(clip.getChildAt(0));
					Assert.Equal("mcBox", box.name);
					Assert.Same(AtlasTestBundle.box, box.resource);
					Assert.Same(AtlasTestBundle.whole, ((Sprite)clip.getChildAt(1)).resource);
					Assert.Equal(new Vector2(10, 20), box.position);

					// Frame 1 applies each child's second place: position, rotation r and scale
					// sx, sy.
					clip.currentFrame = 1;
					Assert.Equal(new Vector2(30, 40), box.position);
					Assert.Equal(1.5f, box.rotation);
					Assert.Equal(new Vector2(2, 0.5f), box.scale);
					Assert.Equal(new Vector2(5, 6), clip.getChildAt(1).position);

					// Out-of-range frames are clamped, 99 to 1 and −4 to 0, and frame 0's places
					// come back.
					clip.currentFrame = 99;
					Assert.Equal(1, clip.currentFrame);
					clip.currentFrame = -4;
					Assert.Equal(0, clip.currentFrame);
					Assert.Equal(new Vector2(10, 20), box.position);
				}
				finally {
					ResourceManager.removeBundle(bundle);
				}
			});
		}

		[Fact]
		public void emitterEmitsForItsDurationAndGoesBackToThePoolWhenItsParticlesAreGone() {
			AtlasTestBundle bundle = null;
			ParticlesEmitter sparks = null, nothing = null;
			withContent(root => {
				Directory.CreateDirectory(Path.Combine(root, "particles"));
				// Emission lasts 0.05 s, with up to 20 particles, each living 0.5 s.
				File.WriteAllText(Path.Combine(root, "particles/sparks.pex"),
					"<particleEmitterConfig><emitterType value=\"0\"/><maxParticles value=\"20\"/>" +
					"<particleLifeSpan value=\"0.5\"/><duration value=\"0.05\"/><speed value=\"100\"/>" +
					"<startParticleSize value=\"8\"/><startColor red=\"1\" green=\"1\" blue=\"1\" alpha=\"1\"/></particleEmitterConfig>");
				bundle = loadAtlasTestBundle(root);
				sparks = ParticlesEmitter.create(AtlasTestBundle.sparks);
				nothing = ParticlesEmitter.create(AtlasTestBundle.nothing);
				Stage.root.addChild(sparks);
				Stage.root.addChild(nothing);
			});
			try {
				// Emission ends after 0.05 s; its particles live on for 0.5 s.
				TestHost.waitTicks(10);
				Assert.True(TestHost.run(() => sparks.isActive && sparks.isOnStage));
				// The nothing emitter has no pex file, and it must not be on stage after 10 ticks.
				Assert.False(TestHost.run(() => nothing.isOnStage));
				// Forty more ticks later every particle is gone, and the emitter is neither active
				// nor on stage.
				TestHost.waitTicks(40);
				Assert.False(TestHost.run(() => sparks.isActive || sparks.isOnStage));
			}
			finally {
				TestHost.run(() => ResourceManager.removeBundle(bundle));
			}
		}

		class ThrowingResource : ResourceBase {
			public ThrowingResource() : base("sounds/no_device") {}
			/// <summary>
			/// load always throws XNA's NoAudioHardwareException.
			/// </summary>
			public override void load() { throw new NoAudioHardwareException("no device"); }
			public override void unload() {}
		}

		class PlainResource : ResourceBase {
			public int loads;
			public PlainResource() : base("data/plain") {}
			/// <summary>
			/// Counts its loads so the test can see it loaded once after the throwing resource.
			/// </summary>
			public override void load() { loads++; }
			public override void unload() {}
		}

		/// <summary>
		/// Runs action on the game thread with the content root at a new temporary folder.
		/// </summary>
		internal static void withContent(Action<string> action) {
			// A GUID makes the folder new for each call. The folder is deleted with its contents
			// even if the action throws, after the old contentRoot has been restored on the game
			// thread.
			var root = Path.Combine(Path.GetTempPath(), "resources-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(root);
			try {
				TestHost.run(() => {
					var oldRoot = ResourceManager.contentRoot;
					ResourceManager.contentRoot = root;
					try {
						action(root);
					}
					finally {
						ResourceManager.contentRoot = oldRoot;
					}
				});
			}
			finally {
				Directory.Delete(root, true);
			}
		}

		internal static void writeWhitePng(string file, int width, int height) {
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			// Creates the folder, fills every pixel with white and saves the texture as a PNG of
			// the given size.
			using (var texture = new Texture2D(Stage.graphicsDevice, width, height)) {
				var pixels = new Color[width * height];
				Array.Fill(pixels, Color.White);
				texture.SetData(pixels);
				using (var stream = File.Create(file))
					texture.SaveAsPng(stream, width, height);
			}
		}

		[Fact]
		public void loadingGoesOnWithSoundOffWhenThereIsNoAudioDevice() {
			var after = new PlainResource();
			var bundle = new ResourceBundle("no audio");
			// The throwing resource is added before the plain one, so loading has to carry on past
			// the failure.
			bundle.add(new ThrowingResource());
			bundle.add(after);
			TestHost.run(() => {
				try {
					ResourceManager.addBundle(bundle, () => {});
					// The missing audio device turns sounds and music off, yet the next resource
					// still loads once and the bundle counts as loaded.
					Assert.False(ResourceManager.soundsEnabled);
					Assert.False(ResourceManager.musicEnabled);
					Assert.Equal(1, after.loads);
					Assert.True(bundle.isLoaded);
				}
				finally {
					ResourceManager.removeBundle(bundle);
					// Turns sounds and music back on, since ResourceManager is shared with the
					// other tests.
					ResourceManager.soundsEnabled = true;
					ResourceManager.musicEnabled = true;
				}
			});
		}
	}
}
