using System;
using System.IO;
using System.Xml.Linq;
using Lightomania.Data.Repository;
using Xunit;

namespace Lightomania.Tests {
	public class GameDataTests {
		static string contentPath(string file) {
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
	}
}
