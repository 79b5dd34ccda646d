using System.Collections.Generic;
using System.Xml.Linq;
using RallaTo.Engine.Resources;
using Lightomania.Location.Data;
using Lightomania.Location.Elements;

namespace Lightomania.Data.Repository {
	/// <summary>
	/// Reads level layouts from levels/pack&lt;p&gt;/level&lt;l&gt;.xml. The index levels/levels.xml may
	/// point a level at another layout file (&lt;level pack="1" num="9" file="pack1/level1"/&gt;), so
	/// a pack can reuse layouts.
	/// </summary>
	public class LevelRepository {
		public const string INDEX_PATH = "levels/levels.xml";

		private readonly Dictionary<string, string> _files = new Dictionary<string, string>();

		public static LevelRepository create() {
			var repo = new LevelRepository();
			var path = ResourceManager.getFullPath(INDEX_PATH);
			if (ResourceHelper.assetExists(path)) {
				foreach (var level in ResourceHelper.readXml(path).Root.Elements("level")) {
					repo._files[key((int)level.Attribute("pack"), (int)level.Attribute("num"))] = (string)level.Attribute("file");
				}
			}
			return repo;
		}

		/// <summary>
		/// Format: &lt;level&gt;&lt;maxJumps&gt;N&lt;/maxJumps&gt;&lt;elements&gt;&lt;e id x y r w h f uid&gt;&lt;p name value/&gt;*&lt;/e&gt;*
		/// &lt;/elements&gt;&lt;/level&gt;. A missing file throws.
		/// </summary>
		public LevelConfig readLevel(int packNum, int levelNum) {
			string file;
			if (!_files.TryGetValue(key(packNum, levelNum), out file)) {
				file = "pack" + packNum + "/level" + levelNum;
			}
			var xml = new XmlWrapper(ResourceHelper.readXml(ResourceManager.getFullPath("levels/" + file + ".xml")));
			var config = new LevelConfig { maxJumps = xml.readInt("maxJumps", 0) };
			xml.readCollection("elements", config.elements, readElement);
			return config;
		}

		private static ElementType readElement(XElement xml) {
			var element = new ElementType {
				id = (string)xml.Attribute("id"),
				x = (float?)xml.Attribute("x") ?? 0,
				y = (float?)xml.Attribute("y") ?? 0,
				r = (float?)xml.Attribute("r") ?? 0,
				w = (float?)xml.Attribute("w") ?? 0,
				h = (float?)xml.Attribute("h") ?? 0,
				f = (bool?)xml.Attribute("f") ?? false,
				uid = (string)xml.Attribute("uid"),
				// Always created: the processors look custom properties up without a null check.
				customProperties = new Dictionary<string, string>()
			};
			foreach (var property in xml.Elements("p")) {
				element.customProperties[(string)property.Attribute("name")] = (string)property.Attribute("value");
			}
			return element;
		}

		private static string key(int packNum, int levelNum) {
			return packNum + "/" + levelNum;
		}
	}
}
