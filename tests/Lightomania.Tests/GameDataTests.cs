/*
 * Checks game data against the shipped content files and the running program. It covers the world
 * settings file, opening packs by wings, reading every declared level with every known element
 * used somewhere, and the tutorial replay. contentPath finds the content folder by walking up from
 * the test binaries. Tests that change global settings do so inside TestHost.run and put them back
 * in finally blocks, because every test in the "Program" collection shares one program.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Lightomania.Data;
using Lightomania.Data.Repository;
using Lightomania.Location;
using Lightomania.Location.Actions;
using Lightomania.Location.Elements.DecorElemets;
using Xunit;

namespace Lightomania.Tests {
	[Collection("Program")]
	public class GameDataTests : IDisposable {
		public GameDataTests() {
			StartTests.startProgram();
		}

		public void Dispose() {
			StartTests.showProgram(false);
		}

		/// <summary>
		/// Climbs parent folders from the test binary folder until one holds content/Content. With
		/// no file argument it returns that Content folder. If no parent has it, dir ends as null
		/// and dir.FullName throws.
		/// </summary>
		public static string contentPath(string file = "") {
			var dir = new DirectoryInfo(AppContext.BaseDirectory);
			while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "content", "Content"))) dir = dir.Parent;
			return Path.Combine(dir.FullName, "content", "Content", file);
		}

		[Fact]
		public void appConfigReadsTheShippedWorldSettings() {
			var config = new AppConfig(XDocument.Load(contentPath("levels/app-config.xml")));

			foreach (var name in new[] { "wood", "tin", "metal", "thorn", "character", "ceiling", "lamp", "rope", "carfire" })
				Assert.Equal(name, config.materials[name].name);
			// worldScale must be exactly 30, while gravity's y, the time step and the jump power
			// only need to be positive.
			Assert.Equal(30f, config.worldScale);
			Assert.True(config.gravity.Y > 0 && config.timeStep > 0 && config.jumpPower > 0);
			Assert.True(config.materials["character"].friction > 0);
		}

		[Fact]
		public void aPackOpensWhenTheWingsReachItsCostAndTheTutorialOnlyWhereTheGameStartsInIt() {
			TestHost.run(() => {
				var app = Application.instance;
				var config = app.gameConfig;
				try {
					// Selects IOS_FULL and resets persistent data so the pack list starts from a
					// fresh save. The finally block restores the old config and resets again.
					app.gameConfig = GameConfig.IOS_FULL;
					app.data.resetPersistentData();
					PackList.setPlatformPackSetting();
					var pack1 = PackList.getPackByNum(1);
					var pack2 = PackList.getPackByNum(2);
					Assert.True(PackList.getPackByNum(0).available && pack1.isUnlocked && !pack1.getLevelData(1).locked);
					Assert.True(pack1.getLevelData(2).locked && !pack2.isUnlocked && pack2.graphicsInSelectScreenLocked);
					// A pack number one past the last index gives null rather than throwing.
					Assert.Null(PackList.getPackByNum(PackList.packList.Count));

					// LevelCompleteAction's rule after a first super bonus: one wing short, then enough
					var action = (LevelCompleteAction)RuntimeHelpers.GetUninitializedObject(typeof(LevelCompleteAction));
					var checkPackUnlock = typeof(LevelCompleteAction).GetMethod("checkPackUnlock", BindingFlags.NonPublic | BindingFlags.Instance);
					app.data.tempLevelData = new LevelData { superBonusWasCollectedFirstTime = true };
					pack1.getLevelData(1).superBonusCollected = true;
					// Worked numbers: wings start at cost − 2. After the first super bonus
					// totalWings is cost − 1, one short, so pack 2 stays closed. The second super
					// bonus on level 2 then reaches the cost.
					app.data.userWings = pack2.wingsCost - 2;
					checkPackUnlock.Invoke(action, null);
					Assert.False(pack2.isUnlocked);
					Assert.Equal(pack2.wingsCost - 1, app.data.totalWings);

					pack1.getLevelData(2).superBonusCollected = true;
					checkPackUnlock.Invoke(action, null);
					Assert.True(pack2.isUnlocked && !pack2.getLevelData(1).locked && pack2.showUnlockMessage);
					Assert.Same(pack2, app.data.justUnlockedPack);
					// Only the next pack opens, so pack 3 stays locked.
					Assert.False(PackList.getPackByNum(3).isUnlocked);

					// the Android configs start in pack 1
					app.gameConfig = GameConfig.PLAY_MARKET;
					PackList.setPlatformPackSetting();
					Assert.False(PackList.getPackByNum(0).available);
					Assert.Equal(1, PackList.getFirstAvailablePackNum());
				} finally {
					// Resets wings and justUnlockedPack before resetting persistent data, so later
					// tests get a clean save.
					app.gameConfig = config;
					app.data.userWings = 0;
					app.data.justUnlockedPack = null;
					app.data.resetPersistentData();
					PackList.setPlatformPackSetting();
				}
			});
		}

		[Fact]
		public void everyDeclaredLevelLoadsAndTheLevelsUseEveryElement() {
			TestHost.run(() => {
				var data = Application.instance.data;
				// The known ids are the physics item ids, the decoration resource keys and the
				// fixed list in others.
				var bodies = data.physicsItems.Select(it => (string)it.Attribute("id")).ToList();
				var decorations = DecorationProcessor.decorationResources;
				var others = "char1 char2 flash lamp lamp_2 back_01 back_02 back_03 back_04 fire_car fire_car_2 joint_revolute_motor joint_revolute_touch joint_prismatic_motor joint_prismatic_touch".Split(' ');
				var used = new HashSet<string>();

				foreach (var pack in PackList.packList) {
					for (var l = 1; l <= pack.levelsCount; l++) {
						// Reads levels 1 to levelsCount of each pack, passing the pack number
						// through patchVersionPackNum first.
						var level = data.levelRepo.readLevel(PackList.patchVersionPackNum(pack.packNum, l), l);
						Assert.True(level.maxJumps > 0);
						// Every level needs at least one jump and a lamp, either lamp or lamp_2.
						Assert.Contains(level.elements, it => it.id == "lamp" || it.id == "lamp_2");
						foreach (var e in level.elements) {
							used.Add(e.id);
							// Each element id must be known, and the id goes with the failure
							// message. A decoration must also name back or front as its
							// targetRenderer.
							Assert.True(others.Contains(e.id) || bodies.Contains(e.id) || decorations.ContainsKey(e.id), e.id);
							if (decorations.ContainsKey(e.id))
								Assert.Contains(e.customProperties["targetRenderer"], new[] { "back", "front" });
						}
					}
				}
				// Each used id is known, so used.Count can't exceed the sum of the three sets.
				// Equality means the sets don't overlap and every known id appears in some level.
				Assert.Equal(others.Length + bodies.Count + decorations.Count, used.Count);
			});
		}

		[Fact]
		public void theTutorialWalkthroughReplaysToTheLampWithEveryFlash() {
			// The tutorial plays by itself. The wait ends when it reaches GOAL in TUTORIAL_READ
			// behaviour.
			TestHost.run(() => Navigation.playTutorial(0, 1, Navigation.Transitions.NONE));

			Assert.True(StartTests.waitFor(() => GameLocation.instance != null && GameLocation.instance.behaviour == LocationBehaviour.TUTORIAL_READ
				&& GameLocation.instance.gameState == GameState.GOAL, 20));
			// The walkthrough must win with one jump and three flashes.
			Assert.Equal(1, GameLocation.instance.jumpsCount);
			Assert.Equal(3, GameLocation.instance.flashCount);
		}
	}
}
