/*
 * These xUnit tests drive UI code through TestHost.run, which executes a lambda and returns its
 * result, and TestHost.click, which clicks at a global point. The two button tests attach a
 * TestButton to the static Stage.root, click it or feed it raw touches, and check both the click
 * count and the logged pressed and released states. They detach the button in a finally block, so
 * the shared stage is left as it was. The dialog test builds its own root and ScreenManager and
 * checks the exact order of window lifecycle events.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using RallaTo.Display;
using RallaTo.UserInterface;
using RallaTo.UserInterface.Controls;
using Xunit;

// Clicks move the one X pointer of the test display, so test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lightomania.Tests {
	public class UiTests {
		/// <summary>
		/// Logs each pressed or released state in order, so tests can check the visual state apart
		/// from clicks.
		/// </summary>
		class TestButton : ButtonBase {
			public readonly List<string> states = new List<string>();

			public TestButton() {
				// At 100 by 60, local (50, 30) is the centre and (-10, 30) lies just left of the
				// button.
				size = new Vector2(100, 60);
			}

			protected override void setPressedState() {
				states.Add("pressed");
			}

			protected override void setReleasedState() {
				states.Add("released");
			}
		}

		[Fact]
		public void buttonClickFiresOnlyForAPressAndReleaseInsideIt() {
			var button = TestHost.run(() => new TestButton { position = new Vector2(300, 400) });
			int clicks = 0;
			button.clickAction = b => clicks++;
			TestHost.run(() => Stage.root.addChild(button));
			try {
				// Points are converted to global coordinates, so they stay correct wherever the
				// root places the button.
				var inside = TestHost.run(() => button.localToGlobal(new Vector2(50, 30)));
				var outside = TestHost.run(() => button.localToGlobal(new Vector2(-10, 30)));
				TestHost.click(outside);
				Assert.Empty(button.states);

				// Pressed inside, dragged out and released there: the button is left, not clicked.
				TestHost.run(() => {
					// All three touches share id 7, so they form one gesture.
					Stage.input.onTouch(new TouchLocation(7, TouchLocationState.Pressed, inside));
					Stage.input.onTouch(new TouchLocation(7, TouchLocationState.Moved, outside));
					Stage.input.onTouch(new TouchLocation(7, TouchLocationState.Released, outside));
				});
				Assert.Equal(0, clicks);
				Assert.Equal(new[] { "pressed", "released" }, button.states);

				TestHost.click(inside);
				Assert.Equal(1, clicks);
				Assert.Equal(new[] { "pressed", "released", "pressed", "released" }, button.states);
			} finally {
				// Runs even when an assert fails, so no button is left on the shared root.
				TestHost.run(() => button.detachFromContainer());
			}
		}

		[Fact]
		public void disabledButtonTakesNoClickAndFades() {
			var button = TestHost.run(() => new TestButton { position = new Vector2(300, 400) });
			int clicks = 0;
			button.clickAction = b => clicks++;
			TestHost.run(() => {
				Stage.root.addChild(button);
				button.enabled = false;
			});
			try {
				var inside = TestHost.run(() => button.localToGlobal(new Vector2(50, 30)));
				TestHost.click(inside);
				Assert.Equal(0, clicks);
				// Disabling sets alpha to disabledAlpha, and re-enabling brings it back to 1.
				Assert.Equal(button.disabledAlpha, button.alpha);

				TestHost.run(() => button.enabled = true);
				Assert.Equal(1f, button.alpha);
				TestHost.click(inside);
				Assert.Equal(1, clicks);
			} finally {
				TestHost.run(() => button.detachFromContainer());
			}
		}

		[Fact]
		public void dialogTakesTheKeyboardFromTheScreenAndGivesItBackWhenHidden() {
			var log = new List<string>();
			TestHost.run(() => {
				var root = new DisplayContainer();
				var manager = new ScreenManager(root);
				var screen = new WindowBase();
				var dialog = new WindowBase();
				var next = new WindowBase();
				// Each window logs under its own name, so one list holds the order of events
				// across all three.
				foreach (var pair in new[] { ("screen", screen), ("dialog", dialog), ("next", next) }) {
					var name = pair.Item1;
					var window = pair.Item2;
					window.addedEvent += w => log.Add(name + " added");
					window.removedEvent += w => log.Add(name + " removed");
					window.firstActivatedEvent += w => log.Add(name + " first");
					window.activatedEvent += w => log.Add(name + " on");
					window.deactivatedEvent += w => log.Add(name + " off");
				}

				manager.changeScreen(screen);
				Assert.Same(screen, manager.activeWindow);
				manager.showDialog(dialog);
				Assert.Same(dialog, manager.activeWindow);
				Assert.False(screen.isActive);
				// A screen changed under an open dialog does not take the keyboard from it.
				manager.changeScreen(next);
				Assert.Same(dialog, manager.activeWindow);
				manager.hideDialog();
				Assert.Same(next, manager.activeWindow);
				// with no dialog left, hiding the last one does nothing
				manager.hideDialog();
				Assert.Same(next, manager.activeWindow);
				// The dialog was removed when hidden, and the first screen was removed when next
				// replaced it.
				Assert.Equal(new[] { next }, root.children);
			});
			// Next is added while the dialog stays active, and it is first activated only after
			// the dialog is deactivated and removed.
			Assert.Equal(new[] {
				"screen added", "screen first", "screen on",
				"dialog added", "screen off", "dialog first", "dialog on",
				"screen removed", "next added",
				"dialog off", "dialog removed", "next first", "next on",
			}, log);
		}
	}
}
