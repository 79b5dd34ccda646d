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
			public static readonly MovieClipResource clip = new MovieClipResource("ui/ClipTestBundle/clip") { depends = () => new object[] { dot } };
		}

		const string CLIP_BUNDLE_XML = "<bundle><res path=\"ui/ClipTestBundle/dot\" scale=\"1\"><frame x=\"0\" y=\"0\" w=\"2\" h=\"2\" ax=\"0\" ay=\"0\"/></res>" +
			"<res path=\"ui/ClipTestBundle/clip\" scale=\"1\"><instance name=\"a\" res=\"0\"/><instance name=\"b\" res=\"0\"/>" +
			"<clipFrame><place x=\"0\" y=\"0\"/><place x=\"5\" y=\"0\"/></clipFrame>" +
			"<clipFrame><place x=\"1\" y=\"0\"/><place x=\"6\" y=\"0\"/></clipFrame>" +
			"<clipFrame><place x=\"2\" y=\"0\" r=\"1\"/><place x=\"7\" y=\"3\" sx=\"2\" sy=\"2\"/></clipFrame></res></bundle>";

		/// <summary>
		/// A solid rectangle of the given size, drawn through DisplayObject's texture path.
		/// </summary>
		class Box : DisplayObject {
			static Texture2D _white;
			readonly Point _size;

			public Box(int width, int height, Color color) {
				_size = new Point(width, height);
				this.color = color;
			}

			public override Rectangle internalBounds {
				get { return new Rectangle(0, 0, _size.X, _size.Y); }
			}

			public override void draw() {
				if (_white == null) {
					_white = new Texture2D(Stage.graphicsDevice, 1, 1);
					_white.SetData(new[] { Color.White });
				}
				draw(_white, 1f, new Rectangle(0, 0, 1, 1), position, rotation, scale * _size.ToVector2(), anchor, ColorUtil.multiply(compositeColor, color), TextureFlip.NONE);
			}
		}

		static Color pixelAfterDraw(int x, int y) {
			var target = new RenderTarget2D(Stage.graphicsDevice, Stage.size.X, Stage.size.Y);
			Stage.graphicsDevice.SetRenderTarget(target);
			Stage.graphicsDevice.Clear(Color.Black);
			Stage.draw();
			Stage.graphicsDevice.SetRenderTarget(null);
			var data = new Color[1];
			target.GetData(0, new Rectangle(x, y, 1, 1), data, 0, 1);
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
				Assert.Equal(new[] { TouchLocationState.Pressed, TouchLocationState.Released, TouchLocationState.Pressed, TouchLocationState.Released },
					touches.ConvertAll(t => t.State));
				Assert.Equal(new Vector2(140, 90), touches[3].Position);
			} finally {
				TestHost.run(() => {
					Stage.input.touchBeginEvent -= touches.Add;
					Stage.input.touchEndEvent -= touches.Add;
					area.parent.parent.detachFromContainer();
				});
			}
		}

		[Fact]
		public void laterChildrenDrawOnTop() {
			TestHost.run(() => {
				var layer = new DisplayContainer();
				var red = new Box(50, 50, Color.Red);
				var blue = new Box(50, 50, Color.Blue) { position = new Vector2(25, 25) };
				layer.addChild(red);
				layer.addChild(blue);
				Stage.root.addChild(layer);
				try {
					layer.visible = false;
					var background = pixelAfterDraw(40, 40);
					layer.visible = true;
					Assert.Equal(Color.Blue, pixelAfterDraw(40, 40));
					Assert.Equal(Color.Red, pixelAfterDraw(10, 10));
					layer.setChildIndex(blue, 0);
					Assert.Equal(Color.Red, pixelAfterDraw(40, 40));
					layer.alpha = 0f;
					Assert.Equal(background, pixelAfterDraw(40, 40));
				} finally {
					layer.detachFromContainer();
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
			var back = leaf.globalToLocal(global);
			Assert.Equal(0f, back.X, 3);
			Assert.Equal(0f, back.Y, 3);
		}

		/// <summary>
		/// Runs body with ClipTestBundle loaded from a temporary content root.
		/// </summary>
		static void withClipBundle(Action body) {
			var root = Path.Combine(Path.GetTempPath(), "display-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(root, "graphics"));
			File.WriteAllText(Path.Combine(root, "graphics/ClipTestBundle.xml"), CLIP_BUNDLE_XML);
			var bundle = new ClipTestBundle();
			try {
				TestHost.run(() => {
					using (var texture = new Texture2D(Stage.graphicsDevice, 2, 2))
					using (var stream = File.Create(Path.Combine(root, "graphics/ClipTestBundle.png")))
						texture.SaveAsPng(stream, 2, 2);
					// The root is swapped only while the bundle loads, so other tests keep theirs.
					var oldRoot = ResourceManager.contentRoot;
					ResourceManager.contentRoot = root;
					try {
						ResourceManager.addBundle(bundle, () => {});
					} finally {
						ResourceManager.contentRoot = oldRoot;
					}
				});
				body();
			} finally {
				TestHost.run(() => ResourceManager.removeBundle(bundle));
				Directory.Delete(root, true);
			}
		}

		[Fact]
		public void clipFramesPlaceChildrenAndClampPastTheEnds() {
			withClipBundle(() => TestHost.run(() => {
				var clip = new MovieClip(ClipTestBundle.clip);
				Assert.Equal(3, clip.totalFrames);
				Assert.Equal(new[] { "a", "b" }, clip.children.ConvertAll(c => c.name));
				Assert.Equal(new Vector2(5, 0), clip.getChildAt(1).position);

				clip.currentFrame = 99;
				Assert.Equal(2, clip.currentFrame);
				Assert.Equal(new Vector2(7, 3), clip.getChildAt(1).position);
				Assert.Equal(new Vector2(2, 2), clip.getChildAt(1).scale);
				Assert.Equal(1f, clip.getChildAt(0).rotation);

				clip.currentFrame = -4;
				Assert.Equal(0, clip.currentFrame);
				Assert.Equal(Vector2.Zero, clip.getChildAt(0).position);
			}));
		}

		[Fact]
		public void playToEndStopsOnTheLastFrameAndReportsOnce() {
			withClipBundle(() => {
				MovieClip clip = null;
				int completes = 0;
				TestHost.run(() => {
					clip = new MovieClip(ClipTestBundle.clip) { ticksPerFrame = 1 };
					clip.onPlayComplete(c => completes++);
					Stage.root.addChild(clip);
					clip.playToEnd();
				});
				TestHost.waitTicks(6);
				TestHost.run(() => clip.detachFromContainer());
				Assert.Equal(2, clip.currentFrame);
				Assert.Equal(1, completes);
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
				first.flipHorizontal = true;
				first.detachFromContainer();

				var second = Sprite.getFromPool(null);
				Assert.Same(first, second);
				Assert.Equal(1f, second.alpha);
				Assert.False(second.flipHorizontal);
				Assert.NotSame(second, Sprite.getFromPool(null));
			});
		}

		[Fact]
		public void eventsPostedFromOtherThreadsRunOnTheGameThread() {
			TestHost.ensureStarted();
			var gameThread = TestHost.run(() => Thread.CurrentThread);
			Thread ranOn = null;
			var done = new ManualResetEventSlim();
			Task.Run(() => Stage.addEvent(() => { ranOn = Thread.CurrentThread; done.Set(); })).Wait();
			Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
			Assert.Same(gameThread, ranOn);
			Assert.NotSame(Thread.CurrentThread, ranOn);
		}
	}
}
