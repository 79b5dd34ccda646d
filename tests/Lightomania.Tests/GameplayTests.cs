using System;
using Lightomania.Location;
using Xunit;

namespace Lightomania.Tests {
	[Collection("Program")]
	public class GameplayTests : IDisposable {
		public GameplayTests() {
			StartTests.startProgram();
		}

		public void Dispose() {
			StartTests.showProgram(false);
		}

		[Fact]
		public void aLevelLoadsAndBuildsFromTheStartedProgram() {
			TestHost.run(() => Navigation.playLevel(0, 1, Navigation.Transitions.NONE));

			Assert.True(StartTests.waitFor(() => GameLocation.instance != null && GameLocation.instance.gameState == GameState.ACTIVE, 20));
			var loc = GameLocation.instance;
			Assert.Equal(1, loc.levelNum);
			Assert.NotNull(loc.lamp);
			Assert.True(loc.charRed != null || loc.charPurple != null);
			Assert.NotEmpty(loc.levelConfig.elements);
			// The room starts dark and the lamp lights it once play starts.
			Assert.Equal(0, TestHost.run(() => loc.globalShadowController.shadow.colors[0].A));
		}
	}
}
