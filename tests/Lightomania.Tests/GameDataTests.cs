using System;
using System.IO;
using System.Xml.Linq;
using Lightomania.Data.Repository;
using Lightomania.Location.Input;
using Microsoft.Xna.Framework;
using RallaTo.Engine.Resources;
using Xunit;

namespace Lightomania.Tests {
	public class GameDataTests {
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
			Assert.Equal(30f, config.worldScale);
			Assert.True(config.gravity.Y > 0 && config.timeStep > 0 && config.jumpPower > 0);
			Assert.True(config.materials["character"].friction > 0);
		}

		[Fact]
		public void aWrittenWalkthroughReadsBack() {
			// on the game thread, like the other tests that move the content root
			TestHost.run(() => {
				var root = ResourceManager.contentRoot;
				ResourceManager.contentRoot = contentPath();
				var file = ResourceManager.getFullPath("walkthroughs/pack4/level24.xml");
				try {
					var repo = new WalkthroughRepository();
					Assert.True(repo.readWalkthrough(4, 24).isEmpty);
					var written = new WalkthroughConfig();
					written.data.Add(new LocInputState { frame = 90, id = 1, touchPosition = new Vector2(150, 870.5f) });
					written.data.Add(new LocInputState { frame = 91, id = 1, touchPosition = new Vector2(147, 874) });
					repo.writeWalkthrough(4, 24, written);

					var read = repo.readWalkthrough(4, 24);
					Assert.Equal(written.data, read.data);
					Assert.False(read.isEmpty);
					Assert.False(repo.readWalkthrough(0, 1).isEmpty);
				} finally {
					ResourceManager.contentRoot = root;
					File.Delete(file);
					Directory.Delete(Path.GetDirectoryName(file));
				}
			});
		}
	}
}
