/*
 * Runs resource-loading tests using static ResourceManager and Stage settings. execute turns on
 * async loading, tints the stage fill and creates at most one instance, which loads the sound
 * effects bundle. runTest1 instead unloads every bundle and reloads the common and location ones.
 * After each load it queues itself again on the stage and counts passes in _reloadNum.
 */
using RallaTo.Engine.Resources;
using RallaTo.Motion;
using RallaTo.Motion.Easing;
using System.Diagnostics;
using RallaTo.Display;
using Lightomania.Bundles;
using RallaTo.Common.Logging;
using Microsoft.Xna.Framework;

namespace Lightomania.Debug {
	internal class MemoryTest {
		private static MemoryTest _instance;

		private ResourceBundle[] _bundles;
		private int _reloadNum;

		private MemoryTest() {
			_bundles = new ResourceBundle[]{new CommonBundle(), new LocBundle()};
		}

		public static void execute() {
			Stage.useFillColor = true;
			Stage.fillColor = Microsoft.Xna.Framework.Color.IndianRed;
			ResourceManager.asyncLoading = true;
			ResourceManager.cacheDescriptions = false;

			if (_instance == null) {
				_instance = new MemoryTest();
				ResourceManager.cacheDescriptions = true;
				_instance.runTest2();
			}
		}

		public void runTest1() {
			_reloadNum++;
			ResourceManager.removeAllBundles();
			ResourceManager.useBundles(_bundles, () => {
				Stage.addEvent(runTest1);
			});
		}
		private void runTest2() {
			_bundles = new ResourceBundle[]{SoundRes.effectsBundle};

			ResourceManager.useBundles(_bundles, () => {
			});
		}

	}
}
