/*
 * Checks the program's save path from end to end. It covers an XmlConfig round trip through its
 * XML text, the save written when the window loses focus, and the session count when focus comes
 * back. It also covers progress stored by AppPersister surviving a fresh AppData, while a secure
 * record edited on disk is rejected. The constructor shows the shared program's screen and Dispose
 * hides it again. Each test that changes files, focus or the running AppData puts them back in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Lightomania.Data;
using RallaTo.Platforms;
using Xunit;

namespace Lightomania.Tests {
	/// <summary>
	/// Sharing the "Program" collection makes xUnit run these tests one after another with the
	/// other program tests, never in parallel on the same running program.
	/// </summary>
	[Collection("Program")]
	public class SaveDataTests : IDisposable {
		public SaveDataTests() {
			StartTests.startProgram();
		}

		public void Dispose() {
			StartTests.showProgram(false);
		}

		[Fact]
		public void xmlConfigReadsBackWhatItWrote() {
			var written = new XmlConfig("save");
			written.writeInt("wings", 7);
			written.writeFloat("time", 1.5f);
			written.writeDictionary("levels", new Dictionary<string, int> { { "a", 3 }, { "gone", 1 } }, k => k);

			// Parsing the written XML text rebuilds the config from its serialized form, so the
			// reads see only what survived ToString.
			var read = new XmlConfig(XDocument.Parse(written.xml.ToString()));
			// The target dictionary holds only "a", so readDictionary fills just that key. The
			// written "gone" entry is left out, and the last assertion expects exactly {a: 3}.
			var levels = new Dictionary<string, int> { { "a", 0 } };
			read.readDictionary("levels", levels, k => k, int.Parse);

			Assert.Equal(7, read.readInt("wings", 0));
			Assert.Equal(1.5f, read.readFloat("time", 0));
			// A key that was never written gives back the default passed in, -1 here.
			Assert.Equal(-1, read.readInt("missing", -1));
			Assert.Equal(new Dictionary<string, int> { { "a", 3 } }, levels);
		}

		/// <summary>
		/// The window losing focus saves, and focus back after the session gap counts a new session.
		/// </summary>
		[Fact]
		public void losingFocusSavesAndFocusAfterTheGapCountsASession() {
			var data = Application.instance.data;
			var file = FileUtil.getDocPath(Application.instance.gameConfig.storageId);
			TestHost.focus(true);
			// Deleting the save while focused means the existence check afterwards proves that
			// losing focus wrote it.
			File.Delete(file);
			try {
				TestHost.focus(false);
				Assert.True(File.Exists(file));
				int sessions = TestHost.run(() => data.sessionCount);
				// Setting the private deactivate time to MINUTES_FOR_SESSION minutes ago puts the
				// last focus loss a full session gap in the past without waiting, so the next
				// focus gain counts one more session.
				TestHost.run(() => typeof(AppData).GetField("_deactivateTime", BindingFlags.NonPublic | BindingFlags.Instance)
					.SetValue(data, DateTime.Now.AddMinutes(-AppData.MINUTES_FOR_SESSION)));
				TestHost.focus(true);
				Assert.Equal(sessions + 1, TestHost.run(() => data.sessionCount));
			} finally {
				// Focus is restored even when an assertion fails, so later tests see an active
				// window.
				TestHost.focus(true);
			}
		}

		/// <summary>
		/// Saves progress through AppPersister, restarts AppData as the program's start does, and
		/// loads it back; then changes the secure record on disk, which must be ignored.
		/// </summary>
		[Fact]
		public void progressLoadsBackAfterARestartAndATamperedSaveGivesDefaults() {
			TestHost.run(() => {
				var app = Application.instance;
				var runningData = app.data;
				var persister = new AppPersister();
				// restart swaps in a fresh AppData through reflection and reapplies the platform
				// pack setting, leaving all progress at defaults until something loads it.
				Action restart = () => {
					typeof(Application).GetProperty("data").SetValue(app, new AppData());
					PackList.setPlatformPackSetting();
				};
				try {
					restart();
					var level = PackList.getLevelDataByNum(1, 3);
					level.completed = true;
					level.flashesCollected = 2;
					level.superBonusCollected = true;
					PackList.getPackByNum(2).isUnlocked = true;
					app.data.userWings = 4;
					persister.saveNow();

					restart();
					// The fresh data must show the level as not completed, so the asserts after
					// loadData prove the load rather than leftover state.
					Assert.False(PackList.getLevelDataByNum(1, 3).completed);
					new AppPersister().loadData();
					level = PackList.getLevelDataByNum(1, 3);
					Assert.True(level.completed && level.superBonusCollected);
					Assert.Equal(2, level.flashesCollected);
					Assert.True(PackList.getPackByNum(2).isUnlocked);
					// totalWings comes out one above the saved userWings of 4, so it counts more
					// than userWings alone.
					Assert.Equal(5, app.data.totalWings);

					var file = FileUtil.getDocPath("_secure_key_" + app.gameConfig.storageId);
					// The edit changes the stored userWings from 4 to 40 in the record's text. The
					// load must then reject the whole record: level, pack and wings all stay at
					// their defaults, with 0 total wings.
					File.WriteAllText(file, File.ReadAllText(file).Replace("\"userWings\":4", "\"userWings\":40"));
					restart();
					new AppPersister().loadData();
					Assert.False(PackList.getLevelDataByNum(1, 3).completed);
					Assert.False(PackList.getPackByNum(2).isUnlocked);
					Assert.Equal(0, app.data.totalWings);
				} finally {
					// Cleanup deletes the saved data, puts the running AppData back and resets its
					// persistent data, so the other tests start from defaults.
					persister.deleteData();
					typeof(Application).GetProperty("data").SetValue(app, runningData);
					runningData.resetPersistentData();
					PackList.setPlatformPackSetting();
				}
			});
		}
	}
}
