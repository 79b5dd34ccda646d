/*
 * Static resource bundles and the groups they are loaded in, per screen or kept for the whole run.
 * The pack icons bundle appears in the location, persistent and pack-selection groups, and the
 * location bundle also serves the movie shop.
 */
using RallaTo.Engine.Resources;

namespace Lightomania.Bundles {
	static class AppBundles {
		public static readonly ResourceBundle common = new CommonBundle();
		public static readonly ResourceBundle locParticles = new LocParticles();
		public static readonly ResourceBundle commonParticles = new CommonParticles();

		public static readonly ResourceBundle effectsBundle = new EffectsBundle();
		public static readonly ResourceBundle preloader = new PreloaderBundle();
		public static readonly ResourceBundle mainMenu = new MainMenuBundle();
		public static readonly ResourceBundle intro = new IntroBundle();
		public static readonly ResourceBundle introMusic = new IntroMusic();
		public static readonly ResourceBundle selectPack = new PackScreenBundle();

		public static readonly ResourceBundle location = new LocBundle();
		public static readonly ResourceBundle packIcons = new PackIconsBundle();

		public static readonly ResourceBundle[] locationBundles = {
			location,
			locParticles,
			SoundRes.locMusicBundle,
			packIcons
		};

		/// <summary>
		/// Each entry is wrapped with asPersistent, unlike the other groups, which list plain
		/// bundles.
		/// </summary>
		public static readonly ResourceBundle[] persistentBundles = {
			SoundRes.effectsBundle.asPersistent(),
			common.asPersistent(),
			commonParticles.asPersistent(),
			SoundRes.menuMusicBundle.asPersistent(),
			effectsBundle.asPersistent(),
			packIcons.asPersistent()
		};

		public static readonly ResourceBundle[] mainMenuBundles = {
			mainMenu
		};

		public static readonly ResourceBundle[] selectPackScreenBundles = {
			selectPack,
			packIcons
		};
		public static readonly ResourceBundle[] movieShopScreenBundles = {
			location
		};
		/// <summary>
		/// The intro screen loads its music as a bundle of its own, alongside the intro visuals.
		/// </summary>
		public static readonly ResourceBundle[] introBundles = {
			intro,
			introMusic
		};
	}
}
