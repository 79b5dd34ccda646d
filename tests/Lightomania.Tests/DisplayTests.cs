/*
 * Checks the display layer of the running game: input routing to hit areas, key events, draw order
 * and alpha read from rendered pixels, transform composition, movie clips and bitmap text, the
 * sprite pool, and events posted to the stage. Clip and text resources come from small bundles.
 * withBundle and its two helpers write these into a new content folder, load the bundle, run the
 * test body and unload the bundle. pixelAfterDraw renders the whole stage into an offscreen target
 * and reads one pixel. Every caller here runs it inside TestHost.run.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Resources;
using Xunit;

namespace Lightomania.Tests {
	public class DisplayTests {
		public class ClipTestBundle : ContentBundle {
			public static readonly SpriteResource dot = new SpriteResource("ui/ClipTestBundle/dot");
			/// <summary>
			/// depends lists dot as a resource that the clip needs.
			/// </summary>
			public static readonly MovieClipResource clip = new MovieClipResource("ui/ClipTestBundle/clip") { depends = () => new object[] { dot } };
		}

		public class TextTestBundle : ContentBundle {
			public static readonly FontResource tiny = new FontResource("fonts/TextTestBundle/tiny");
		}

		/// <summary>
		/// The clip has two instances, a and b, placed over three clip frames numbered 0 to 2. That
		/// is why playToEnd is expected to stop on currentFrame 2.
		/// </summary>
		const string CLIP_BUNDLE_XML = "<bundle><res path=\"ui/ClipTestBundle/dot\" scale=\"1\"><frame x=\"0\" y=\"0\" w=\"2\" h=\"2\" ax=\"0\" ay=\"0\"/></res>" +
			"<res path=\"ui/ClipTestBundle/clip\" scale=\"1\"><instance name=\"a\" res=\"0\"/><instance name=\"b\" res=\"0\"/>" +
			"<clipFrame><place x=\"0\" y=\"0\"/><place x=\"5\" y=\"0\"/></clipFrame>" +
			"<clipFrame><place x=\"1\" y=\"0\"/><place x=\"6\" y=\"0\"/></clipFrame>" +
			"<clipFrame><place x=\"2\" y=\"0\" r=\"1\"/><place x=\"7\" y=\"3\" sx=\"2\" sy=\"2\"/></clipFrame></res></bundle>";

		static Color pixelAfterDraw(int x, int y) {
			// The target has the size of the stage, so screen coordinates are pixel coordinates in
			// it.
			var target = new RenderTarget2D(Stage.graphicsDevice, Stage.size.X, Stage.size.Y);
			Stage.graphicsDevice.SetRenderTarget(target);
			// The target is cleared to black before drawing. Tests that need the background
			// compare against a sampled pixel rather than assume black.
			Stage.graphicsDevice.Clear(Color.Black);
			Stage.draw();
			Stage.graphicsDevice.SetRenderTarget(null);
			var data = new Color[1];
			target.GetData(0, new Rectangle(x, y, 1, 1), data, 0, 1);
			// A new target is created for each read and disposed once its pixel has been copied
			// out.
			target.Dispose();
			return data[0];
		}

		[Fact]
		public void mouseClickReachesHitAreaThroughNestedContainers() {
			int presses = 0, releases = 0;
			HitArea area = null;
			var touches = new System.Collections.Generic.List<TouchLocation>();
			TestHost.run(() => {
				Stage.input.touchBeginEvent += touches.Add;
				Stage.input.touchEndEvent += touches.Add;
				// The outer scale of 2 puts inner at (100 + 10 * 2, 50 + 10 * 2) = (120, 70), and
				// the 20 by 20 area becomes 40 by 40 on screen.
				var outer = new DisplayContainer { position = new Vector2(100, 50), scaleXY = 2f };
				var inner = new DisplayContainer { position = new Vector2(10, 10) };
				area = new HitArea { size = new Vector2(20, 20) };
				area.pressEvent += a => presses++;
				area.releaseEvent += a => releases++;
				inner.addChild(area);
				outer.addChild(inner);
				Stage.root.addChild(outer);
			});
			try {
				// The area covers (120..160, 70..110) on screen.
				TestHost.click(new Vector2(165, 90));
				Assert.Equal(0, presses);
				TestHost.click(new Vector2(140, 90));
				Assert.Equal(1, presses);
				Assert.Equal(1, releases);
				Assert.Null(Stage.pressedButton);
				// The stage reports touches for both clicks, including the one that missed the
				// area.
				Assert.Equal(new[] { TouchLocationState.Pressed, TouchLocationState.Released, TouchLocationState.Pressed, TouchLocationState.Released },
					touches.ConvertAll(t => t.State));
				// touches[3] is the release of the second click, reported at its screen position.
				Assert.Equal(new Vector2(140, 90), touches[3].Position);
			} finally {
				TestHost.run(() => {
					Stage.input.touchBeginEvent -= touches.Add;
					Stage.input.touchEndEvent -= touches.Add;
					// Detaching the outer container removes inner and the area along with it.
					area.parent.parent.detachFromContainer();
				});
			}
		}

		[Fact]
		public void keyPressRaisesTheKeyboardEventWithTheKeyDown() {
			var downInEvent = new System.Collections.Generic.List<bool>();
			// Records whether Escape is down at the moment each keyboard event is raised.
			Action onKeyboard = () => downInEvent.Add(Stage.input.isKeyDown(Microsoft.Xna.Framework.Input.Keys.Escape));
			TestHost.run(() => Stage.input.keyboardEvent += onKeyboard);
			try {
				TestHost.pressKey(0xff1b);
			} finally {
				TestHost.run(() => Stage.input.keyboardEvent -= onKeyboard);
			}
			// Exactly one keyboard event is expected during the press, with Escape down while it
			// runs.
			Assert.Equal(new[] { true }, downInEvent);
		}

		[Fact]
		public void laterChildrenDrawOnTop() {
			TestHost.run(() => {
				// Sprites without a resource are rectangles of their colour, drawn with Stage.pixel.
				var oldPixel = Stage.pixel;
				var white = new Texture2D(Stage.graphicsDevice, 2, 2);
				white.SetData(new[] { Color.White, Color.White, Color.White, Color.White });
				// A white texture for the pixel makes each coloured sprite draw as its own colour,
				// so exact colours can be compared.
				Stage.pixel = new SheetFrame(white, new Rectangle(0, 0, 2, 2), Point.Zero, 1f);
				var layer = new DisplayContainer();
				var red = new Sprite { color = Color.Red, size = new Vector2(50, 50) };
				var blue = new Sprite { color = Color.Blue, size = new Vector2(50, 50), position = new Vector2(25, 25) };
				layer.addChild(red);
				layer.addChild(blue);
				Stage.root.addChild(layer);
				try {
					layer.visible = false;
					// The background is sampled with the layer hidden.
					var background = pixelAfterDraw(40, 40);
					layer.visible = true;
					// (40, 40) lies in both squares. Red covers 0..50 and blue covers 25..75, so
					// blue, which was added later, is on top.
					Assert.Equal(Color.Blue, pixelAfterDraw(40, 40));
					Assert.Equal(Color.Red, pixelAfterDraw(10, 10));
					// (60, 10) is right of red and above blue, so only the background shows there.
					Assert.Equal(background, pixelAfterDraw(60, 10));
					// Moving blue to index 0 makes it draw first, under red.
					layer.setChildIndex(blue, 0);
					Assert.Equal(Color.Red, pixelAfterDraw(40, 40));
					// Alpha 0 on the container hides its children too.
					layer.alpha = 0f;
					Assert.Equal(background, pixelAfterDraw(40, 40));
				} finally {
					layer.detachFromContainer();
					Stage.pixel = oldPixel;
					white.Dispose();
				}
			});
		}

		[Fact]
		public void transformsComposeThroughRotatedAndScaledParents() {
			var outer = new DisplayContainer { position = new Vector2(100, 0), rotation = MathHelper.PiOver2 };
			var inner = new DisplayContainer { position = new Vector2(10, 0), scaleXY = 3f, anchor = new Vector2(1, 0) };
			var leaf = new HitArea { position = new Vector2(2, 0) };
			outer.addChild(inner);
			inner.addChild(leaf);

			// leaf (0,0) -> inner (2,0) -> ((2-1)*3, 0) + (10,0) = (13,0) -> turned 90°: (0,13) -> (100,13).
			var global = leaf.localToGlobal(Vector2.Zero);
			Assert.Equal(100f, global.X, 3);
			Assert.Equal(13f, global.Y, 3);
			// globalToLocal must invert localToGlobal and bring the point back to the origin.
			var back = leaf.globalToLocal(global);
			Assert.Equal(0f, back.X, 3);
			Assert.Equal(0f, back.Y, 3);
		}

		/// <summary>
		/// Loads bundle from a new content folder that write fills, runs body, and unloads the bundle.
		/// </summary>
		static void withBundle(ContentBundle bundle, Action<string> write, Action body) {
			// The files are written and the bundle is loaded inside withContent. The finally block
			// unloads the bundle even when the body fails.
			ResourcesTests.withContent(root => {
				write(root);
				ResourceManager.addBundle(bundle, () => {});
			});
			try {
				body();
			} finally {
				TestHost.run(() => ResourceManager.removeBundle(bundle));
			}
		}

		static void withClipBundle(Action body) {
			withBundle(new ClipTestBundle(), root => {
				// A 2 by 2 white image backs the 2 by 2 dot frame.
				ResourcesTests.writeWhitePng(Path.Combine(root, "graphics/ClipTestBundle.png"), 2, 2);
				File.WriteAllText(Path.Combine(root, "graphics/ClipTestBundle.xml"), CLIP_BUNDLE_XML);
			}, body);
		}

		[Fact]
		public void playToEndStopsOnTheLastFrameAndReportsOnce() {
			withClipBundle(() => {
				MovieClip clip = null;
				int completes = 0;
				TestHost.run(() => {
					// With one tick per frame the three frames run out well within the six ticks
					// waited.
					clip = new MovieClip(ClipTestBundle.clip) { ticksPerFrame = 1 };
					clip.onPlayComplete(c => completes++);
					Stage.root.addChild(clip);
					clip.playToEnd();
				});
				TestHost.waitTicks(6);
				TestHost.run(() => clip.detachFromContainer());
				// The clip stays on its last frame and reports completion once, even though ticks
				// keep coming.
				Assert.Equal(2, clip.currentFrame);
				Assert.Equal(1, completes);
			});
		}

		/// <summary>
		/// A: a 2x2 glyph advancing 6, also drawn for unknown characters; space: empty, advancing 2; lines 10 high.
		/// </summary>
		static void withTinyFont(Action<DisplayFont> body) {
			withBundle(new TextTestBundle(), root => {
				// A 4 by 2 image: A takes x 0..2, and space starts at x = 2 with zero size.
				ResourcesTests.writeWhitePng(Path.Combine(root, "fonts/tiny.png"), 4, 2);
				File.WriteAllText(Path.Combine(root, "fonts/tiny.xml"),
					"<font lineSpacing=\"10\" spacing=\"0\" default=\"A\">" +
					"<char id=\"32\" x=\"2\" y=\"0\" w=\"0\" h=\"0\" ox=\"0\" oy=\"0\" adv=\"2\"/>" +
					"<char id=\"65\" x=\"0\" y=\"0\" w=\"2\" h=\"2\" ox=\"0\" oy=\"0\" adv=\"6\"/></font>");
			}, () => TestHost.run(() => body(new DisplayFont { resource = TextTestBundle.tiny, scale = 1f })));
		}

		[Fact]
		public void textWrapsToItsBoxAndAlignsInIt() {
			withTinyFont(font => {
				var field = new TextField(font) { size = new Vector2(15, 40), text = "A A A" };
				var label = new TextLabel(font) { size = new Vector2(15, 40), text = "A A A" };
				// The field wraps at width 15. "A A" is 6 + 2 + 6 = 14 and fits, but adding " A"
				// would make 22, so the text takes two lines: 14 wide and 20 high. The label stays
				// on one line: 22 by 10.
				Assert.Equal(new Vector2(14, 20), field.textSize);
				Assert.Equal(new Vector2(22, 10), label.textSize);
				// Z has no glyph, so the default A is used: 6 + 6 = 12.
				Assert.Equal(new Vector2(12, 10), new TextLabel(font) { text = "AZ" }.textSize);

				var centered = new TextLabel(Stage.root, font) {
					text = "A", textColor = Color.Red, size = new Vector2(100, 40), position = new Vector2(300, 300),
					hAlignment = HAlign.CENTER, vAlignment = VAlign.MIDDLE
				};
				try {
					// (100 - 6) / 2 = 47 across, (40 - 10) / 2 = 15 down.
					Assert.Equal(Color.Red, pixelAfterDraw(348, 316));
					// (301, 301) is the box's top-left corner, away from the centred glyph.
					Assert.NotEqual(Color.Red, pixelAfterDraw(301, 301));
					centered.hAlignment = HAlign.RIGHT;
					centered.vAlignment = VAlign.BOTTOM;
					// Right and bottom alignment put the glyph at x = 300 + 100 - 6 = 394 and y =
					// 300 + 40 - 10 = 330. (395, 331) is its last pixel.
					Assert.Equal(Color.Red, pixelAfterDraw(395, 331));
					Assert.NotEqual(Color.Red, pixelAfterDraw(348, 316));
				} finally {
					centered.detachFromContainer();
				}
			});
		}

		[Fact]
		public void textWithoutASizeAlignsOnItsPosition() {
			withTinyFont(font => {
				var label = new TextLabel(Stage.root, font) { text = "A", textColor = Color.Red, position = new Vector2(300, 300) };
				try {
					// Without a size, the bounds are the text itself at the position: 6 by 10.
					Assert.Equal(new Rectangle(300, 300, 6, 10), label.getLocalBounds());
					Assert.Equal(Color.Red, pixelAfterDraw(300, 300));
					label.hAlignment = HAlign.CENTER;
					// Centring moves the text left by half its width, 300 - 3 = 297. Right
					// alignment moves it by the full width, 300 - 6 = 294.
					Assert.Equal(new Rectangle(297, 300, 6, 10), label.getLocalBounds());
					Assert.Equal(Color.Red, pixelAfterDraw(297, 300));
					Assert.NotEqual(Color.Red, pixelAfterDraw(300, 300));
					label.hAlignment = HAlign.RIGHT;
					Assert.Equal(new Rectangle(294, 300, 6, 10), label.getLocalBounds());
					Assert.Equal(Color.Red, pixelAfterDraw(294, 300));
					Assert.NotEqual(Color.Red, pixelAfterDraw(297, 300));
				} finally {
					label.detachFromContainer();
				}
			});
		}

		[Fact]
		public void pooledSpriteReturnsFreshWhenItLeavesItsContainer() {
			// On the game thread, where the pool is used.
			TestHost.run(() => {
				var layer = new DisplayContainer();
				var first = Sprite.getFromPool(null);
				layer.addChild(first);
				first.alpha = 0.5f;
				// Moving to another container keeps it out of the pool.
				new DisplayContainer().addChild(first);
				Assert.Equal(0.5f, first.alpha);
				// A sprite that has moved to another container stays out of the pool, so the pool
				// hands out a different one.
				Assert.NotSame(first, Sprite.getFromPool(null));
				first.flipHorizontal = true;
				// Detaching returns the sprite to the pool, and it comes back with alpha and flip
				// reset.
				first.detachFromContainer();

				var second = Sprite.getFromPool(null);
				Assert.Same(first, second);
				Assert.Equal(1f, second.alpha);
				Assert.False(second.flipHorizontal);
				// The pooled sprite is handed out only once, so the next request gets another
				// sprite.
				Assert.NotSame(second, Sprite.getFromPool(null));
			});
		}

		[Fact]
		public void aFailingEventGoesToTheHandlerAndTheOthersStillRun() {
			Exception caught = null;
			bool laterRan = false;
			var oldHandler = TestHost.run(() => Stage.exceptionHandler);
			try {
				TestHost.run(() => {
					// With this handler in place, the first event's exception goes to the handler,
					// and the second event must still run.
					Stage.exceptionHandler = e => caught = e;
					Stage.addEvent(() => throw new InvalidOperationException("failed"));
					Stage.addEvent(() => laterRan = true);
				});
				// Two ticks give the stage time to run both posted events.
				TestHost.waitTicks(2);
			} finally {
				TestHost.run(() => Stage.exceptionHandler = oldHandler);
			}
			Assert.IsType<InvalidOperationException>(caught);
			Assert.True(laterRan);
		}

		[Fact]
		public void eventsPostedFromOtherThreadsRunOnTheGameThread() {
			// The game loop is started first, because the test reads the game thread's identity
			// through TestHost.run.
			TestHost.ensureStarted();
			var gameThread = TestHost.run(() => Thread.CurrentThread);
			Thread ranOn = null;
			var done = new ManualResetEventSlim();
			// addEvent is called from a thread-pool thread, and Wait only covers posting. done
			// then waits up to 10 seconds for the game thread to run the event.
			Task.Run(() => Stage.addEvent(() => { ranOn = Thread.CurrentThread; done.Set(); })).Wait();
			Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
			Assert.Same(gameThread, ranOn);
			// The event must not have run on the test's own thread.
			Assert.NotSame(Thread.CurrentThread, ranOn);
		}
	}
}
