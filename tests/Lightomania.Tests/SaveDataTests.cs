using System.Collections.Generic;
using System.Xml.Linq;
using Lightomania.Data;
using Xunit;

namespace Lightomania.Tests {
	public class SaveDataTests {
		[Fact]
		public void xmlConfigReadsBackWhatItWrote() {
			var written = new XmlConfig("save");
			written.writeInt("wings", 7);
			written.writeFloat("time", 1.5f);
			written.writeDictionary("levels", new Dictionary<string, int> { { "a", 3 }, { "gone", 1 } }, k => k);

			var read = new XmlConfig(XDocument.Parse(written.xml.ToString()));
			var levels = new Dictionary<string, int> { { "a", 0 } };
			read.readDictionary("levels", levels, k => k, int.Parse);

			Assert.Equal(7, read.readInt("wings", 0));
			Assert.Equal(1.5f, read.readFloat("time", 0));
			Assert.Equal(-1, read.readInt("missing", -1));
			Assert.Equal(new Dictionary<string, int> { { "a", 3 } }, levels);
		}
	}
}
