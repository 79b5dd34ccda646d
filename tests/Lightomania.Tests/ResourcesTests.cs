using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using RallaTo.Display;
using RallaTo.Engine.Resources;
using Xunit;

namespace Lightomania.Tests {
	public class ResourcesTests {
		public class FontTestBundle : ContentBundle {
			public static readonly FontResource tiny = new FontResource("fonts/FontTestBundle/tiny");
		}

		class ThrowingResource : ResourceBase {
			public ThrowingResource() : base("sounds/no_device") {}
			public override void load() { throw new NoAudioHardwareException("no device"); }
			public override void unload() {}
		}

		class PlainResource : ResourceBase {
			public int loads;
			public PlainResource() : base("data/plain") {}
			public override void load() { loads++; }
			public override void unload() {}
		}

		/// <summary>
		/// Runs action on the game thread with the content root at a new temporary folder.
		/// </summary>
		static void withContent(Action<string> action) {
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

		static void writeWhitePng(string file, int width, int height) {
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			using (var texture = new Texture2D(Stage.graphicsDevice, width, height)) {
				var pixels = new Color[width * height];
				Array.Fill(pixels, Color.White);
				texture.SetData(pixels);
				using (var stream = File.Create(file))
					texture.SaveAsPng(stream, width, height);
			}
		}

		[Fact]
		public void fontFromGlyphAtlasMeasuresText() {
			withContent(root => {
				writeWhitePng(Path.Combine(root, "fonts/tiny.png"), 4, 2);
				File.WriteAllText(Path.Combine(root, "fonts/tiny.xml"),
					"<font lineSpacing=\"10\" spacing=\"0\" default=\"A\">" +
					"<char id=\"66\" x=\"2\" y=\"0\" w=\"2\" h=\"2\" ox=\"1\" oy=\"3\" adv=\"4\"/>" +
					"<char id=\"65\" x=\"0\" y=\"0\" w=\"2\" h=\"2\" ox=\"0\" oy=\"3\" adv=\"6\"/></font>");
				var bundle = new FontTestBundle();
				ResourceManager.addBundle(bundle, () => {});
				try {
					var font = new DisplayFont { resource = FontTestBundle.tiny, scale = 2 };
					// A, then the unknown Z drawn as the default A, then B.
					Assert.Equal(new Vector2((6 + 6 + 4) * 2, 10 * 2), font.measureString("AZB"));
					Assert.Equal(new Vector2(6 * 2, 20 * 2), font.measureString("A\nA"));
				}
				finally {
					ResourceManager.removeBundle(bundle);
				}
				Assert.False(FontTestBundle.tiny.isLoaded);
			});
		}

		[Fact]
		public void loadingGoesOnWithSoundOffWhenThereIsNoAudioDevice() {
			var after = new PlainResource();
			var bundle = new ResourceBundle("no audio");
			bundle.add(new ThrowingResource());
			bundle.add(after);
			TestHost.run(() => {
				try {
					ResourceManager.addBundle(bundle, () => {});
					Assert.False(ResourceManager.soundsEnabled);
					Assert.False(ResourceManager.musicEnabled);
					Assert.Equal(1, after.loads);
					Assert.True(bundle.isLoaded);
				}
				finally {
					ResourceManager.removeBundle(bundle);
					ResourceManager.soundsEnabled = true;
					ResourceManager.musicEnabled = true;
				}
			});
		}
	}
}
