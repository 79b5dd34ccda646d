using System.Xml.Linq;
using Microsoft.Xna.Framework;
using RallaTo.Engine.Resources;
using RallaTo.Platforms;
using Lightomania.Location.Input;

namespace Lightomania.Data.Repository {
	/// <summary>
	/// Reads and writes walkthroughs/pack&lt;p&gt;/level&lt;l&gt;.xml under the content root:
	/// &lt;walkthrough&gt;&lt;touches&gt;&lt;t frame id x y/&gt;*&lt;/touches&gt;&lt;/walkthrough&gt;. A level with no
	/// file has an empty walkthrough. Recording (TUTORIAL_WRITE) writes the same file it is read from.
	/// </summary>
	public class WalkthroughRepository {

		public WalkthroughConfig readWalkthrough(int packNum, int levelNum) {
			var config = new WalkthroughConfig();
			var path = getPath(packNum, levelNum);
			if (!ResourceHelper.assetExists(path)) return config;

			var xml = new XmlWrapper(ResourceHelper.readXml(path));
			xml.readCollection("touches", config.data, readTouch);
			return config;
		}

		public void writeWalkthrough(int packNum, int levelNum, WalkthroughConfig config) {
			var xml = new XmlWrapper("walkthrough");
			xml.writeCollection("touches", config.data, writeTouch);
			FileUtil.writeXml(getPath(packNum, levelNum), new XDocument(xml.xml));
		}

		private static string getPath(int packNum, int levelNum) {
			return ResourceManager.getFullPath("walkthroughs/pack" + packNum + "/level" + levelNum + ".xml");
		}

		private static LocInputState readTouch(XElement xml) {
			return new LocInputState {
				frame = (int)xml.Attribute("frame"),
				id = (int)xml.Attribute("id"),
				touchPosition = new Vector2((float)xml.Attribute("x"), (float)xml.Attribute("y"))
			};
		}

		private static XElement writeTouch(LocInputState state) {
			return new XElement("t",
				new XAttribute("frame", state.frame),
				new XAttribute("id", state.id),
				new XAttribute("x", state.touchPosition.X),
				new XAttribute("y", state.touchPosition.Y));
		}
	}
}
