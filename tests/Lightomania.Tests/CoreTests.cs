/*
 * Exercises the engine core on the live game loop: tweens on a plain field, the life cycle of
 * components in an Engine, a delay activity, and a sprite renderer tied to shared position and
 * rotation objects. Setup and checks of engine state run on the game thread through TestHost.run,
 * and time advances with TestHost.waitTicks. The expected counts rest on one update per tick and
 * on 60 frames a second, as the comments state.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RallaTo.Display;
using RallaTo.Engine.Core;
using RallaTo.Engine.Data;
using RallaTo.Engine.Renderers;
using RallaTo.Motion;
using RallaTo.Motion.Easing;
using RallaTo.Motion.Properties;
using Xunit;

namespace Lightomania.Tests {
	public class CoreTests {
		class Target {
			public float value;
			/// <summary>
			/// The getter and setter let a tween read the start value of Target.value and write
			/// each eased value back.
			/// </summary>
			public static readonly FloatProperty<Target> VALUE = new FloatProperty<Target>(t => t.value, (t, v) => t.value = v);
		}

		/// <summary>
		/// Counts its updates (with the stage tick of each) and runs an optional action in each.
		/// </summary>
		class Counter : Component {
			public readonly List<long> ticks = new List<long>();
			public Action action;

			protected override void onInitialize() {
				// Sets the component to receive updates; every test here counts on onUpdate
				// running.
				isUpdatable = true;
			}

			protected override void onUpdate() {
				// The stage tick is recorded so a test can check that updates fall on consecutive
				// ticks.
				ticks.Add(Stage.tick);
				if (action != null)
					action();
			}
		}

		[Fact]
		public void tweenReachesItsEndValueOnTimeWithItsEasingThenCompletes() {
			var target = new Target { value = 10 };
			var values = new List<float>();
			int completes = 0;
			float valueAtComplete = 0;
			TestHost.run(() => {
				// 100 ms at 60 frames a second: six frames.
				target.tweenSelf(100, Target.VALUE, 70f, Quad.easeIn)
					.onUpdate(() => values.Add(target.value))
					.onComplete(() => { completes++; valueAtComplete = target.value; });
			});
			// 12 ticks is twice the six-frame tween, which leaves room for the completion
			// callback.
			TestHost.waitTicks(12);

			Assert.Equal(6, values.Count);
			for (int i = 0; i < 6; i++)
				Assert.Equal(10 + 60 * (float)Quad.easeIn((i + 1) / 6.0), values[i], 3);
			Assert.Equal(1, completes);
			Assert.Equal(70f, valueAtComplete);
			Assert.False(TweenManager.hasAnyTweensOf(target));
		}

		[Fact]
		public void chainedTweenStartsWhenThePreviousEndsFromItsEndValue() {
			var target = new Target();
			float atFirstEnd = -1;
			var second = new List<float>();
			TestHost.run(() => target.tweenSelf(50, Target.VALUE, 30f)
				.onComplete(() => atFirstEnd = target.value)
				.tween(50).add(Target.VALUE, 0f).onUpdate(() => second.Add(target.value)));
			// The second tween of 50 ms lasts three frames and goes from 30 to 0. Without an
			// easing argument the values step evenly: 20, 10, 0.
			TestHost.waitTicks(10);
			Assert.Equal(30f, atFirstEnd);
			Assert.Equal(new[] { 20f, 10f, 0f }, second.ConvertAll(v => (float)Math.Round(v, 3)).ToArray());
		}

		[Fact]
		public void removingTweensOfATargetDropsItsChainToo() {
			var target = new Target();
			int completes = 0;
			TestHost.run(() => {
				target.tweenSelf(50).onComplete(() => completes++).tween(50).add(Target.VALUE, 5f).onComplete(() => completes++);
				// Removal happens in the same game-thread call as creation, so no frame runs
				// between them. Neither completion fires, and the chained tween never writes 5.
				target.removeAllTweens();
			});
			TestHost.waitTicks(10);
			Assert.Equal(0, completes);
			Assert.Equal(0f, target.value);
		}

		[Fact]
		public void componentsOfAnEntityUpdateEachFrameUntilPausedOrStopped() {
			var engine = new Engine(null);
			var entity = new Entity();
			var component = new Counter();
			entity.addComponent(component);
			TestHost.run(() => {
				engine.addComponent(entity);
				// Adding a component does not initialize it; start does.
				Assert.False(component.isInitialized);
				engine.start();
				Assert.True(component.isInitialized);
			});
			TestHost.waitTicks(3);
			TestHost.run(() => engine.pause());
			int atPause = component.ticks.Count;
			// waitTicks(3) is expected to give at least three updates before the pause.
			Assert.True(atPause >= 3);
			// One update per frame, on consecutive ticks.
			for (int i = 1; i < atPause; i++)
				Assert.Equal(component.ticks[i - 1] + 1, component.ticks[i]);

			TestHost.waitTicks(3);
			// No updates are counted while the engine is paused.
			Assert.Equal(atPause, component.ticks.Count);

			TestHost.run(() => engine.resume());
			TestHost.waitTicks(2);
			Assert.True(component.ticks.Count > atPause);

			TestHost.run(() => engine.stop());
			int atStop = component.ticks.Count;
			TestHost.waitTicks(3);
			Assert.Equal(atStop, component.ticks.Count);
			// stop disposes the engine and its components, and updates stop.
			Assert.True(component.isDisposed);
			Assert.True(engine.isDisposed);
		}

		[Fact]
		public void componentRemovedDuringUpdateIsDisposedAndCanBeAddedAgain() {
			var engine = new Engine(null);
			var first = new Counter();
			var second = new Counter();
			// The first counter removes itself during its first update.
			first.action = () => first.removeSelf();
			TestHost.run(() => {
				engine.addComponent(first);
				engine.addComponent(second);
				engine.start();
			});
			TestHost.waitTicks(3);
			TestHost.run(() => {
				// A component removed during its update gets exactly one update, is disposed, and
				// is no longer initialized.
				Assert.Single(first.ticks);
				Assert.True(first.isDisposed);
				Assert.False(first.isInitialized);
				Assert.True(second.ticks.Count >= 3);
				first.action = null;
				engine.addComponent(first);
				// The engine is already running, so adding the component again initializes it at
				// once.
				Assert.True(first.isInitialized);
			});
			TestHost.waitTicks(2);
			TestHost.run(() => engine.stop());
			Assert.True(first.ticks.Count >= 3);
		}

		[Fact]
		public void delayedActivityRunsOnceAfterItsDelayAndNotWhilePaused() {
			var engine = new Engine(null);
			var delay = new DelayActivity(100); // six frames
			var poller = new Counter();
			int runs = 0;
			// The poller pauses the engine on its third update and counts a run once
			// delay.complete holds, then removes itself. Six updates in all are expected: three
			// before the pause and three after the resume. The delay therefore does not advance
			// while paused.
			poller.action = () => {
				if (delay.complete) {
					runs++;
					poller.removeSelf();
				}
				else if (poller.ticks.Count == 3) {
					engine.pause();
				}
			};
			TestHost.run(() => {
				engine.addComponent(poller);
				engine.start();
			});
			TestHost.waitTicks(10);
			TestHost.run(() => {
				Assert.Equal(3, poller.ticks.Count);
				Assert.Equal(0, runs);
				engine.resume();
			});
			TestHost.waitTicks(10);
			TestHost.run(() => engine.stop());
			Assert.Equal(1, runs);
			Assert.Equal(6, poller.ticks.Count);
		}

		[Fact]
		public void rendererShowsItsSpriteInItsLayerAtTheSharedPositionAndRotation() {
			var engine = new Engine(null);
			var layer = new DisplayContainer();
			var entity = new Entity();
			var position = new Position(10, 20);
			var rotation = new Rotation(0.5);
			// The renderer is built on the game thread and given the same Position and Rotation
			// objects that the test changes later.
			var renderer = TestHost.run(() => new SpriteRenderer { renderPosition = position, renderRotation = rotation, layer = layer });
			entity.addComponent(renderer);
			TestHost.run(() => {
				Assert.Null(renderer.sprite.parent);
				engine.addComponent(entity);
				engine.start();
				// start puts the sprite into the given layer and copies the position from the
				// shared Position object right away.
				Assert.Same(layer, renderer.sprite.parent);
				Assert.Equal(new Vector2(10, 20), renderer.sprite.position);
				// These changes are made after start. The two-tick wait then expects the sprite to
				// pick them up, so the renderer reads the shared objects while the engine runs.
				position.x = 50;
				rotation.angle = 1;
			});
			TestHost.waitTicks(2);
			TestHost.run(() => {
				Assert.Equal(new Vector2(50, 20), renderer.sprite.position);
				Assert.Equal(1f, renderer.sprite.rotation);
				// Removing the renderer from its entity takes its sprite out of the layer.
				entity.removeComponent(renderer);
				Assert.Null(renderer.sprite.parent);
				engine.stop();
			});
		}
	}
}
