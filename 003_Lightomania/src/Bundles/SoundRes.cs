/*
 * Registers the game's sound effects and music as static fields of one static class. C# runs these
 * initialisers in textual order before any field is first read: the three bundles are built, then
 * each resource is created and handed to its bundle's add, and the field keeps what add returns.
 * All sixty-four effects go to effectsBundle, menu_theme and loc_theme each go to their own music
 * bundle, and the two arrays at the end wrap each track in a one-element list. If a bundle line
 * moved below a resource that uses it, add would be called on null and initialisation would fail.
 */
using RallaTo.Engine.Resources;

namespace Lightomania.Bundles
{
	/// <summary>
	/// Sound effects (one SoundBundle, persistent) and the music lists of the menus and the
	/// locations, each list in its own bundle.
	/// </summary>
	public static class SoundRes
	{
		// Declared first: the fields below are added to them as they are initialised.
		public static readonly ResourceBundle effectsBundle = new SoundBundle("SoundRes", null);
		/// <summary>
		/// Each music list gets its own ResourceBundle, built from a name alone, while the effects
		/// share one SoundBundle that takes a name and a null second argument.
		/// </summary>
		public static readonly ResourceBundle menuMusicBundle = new ResourceBundle("MenuMusic");
		public static readonly ResourceBundle locMusicBundle = new ResourceBundle("LocMusic");

		/// <summary>
		/// Each effect path is sounds/ followed by the field's own name, so the field name and the
		/// asset name always match here, and the effects are listed in ordinal name order:
		/// bought_wings comes before button_interface because 'o' sorts before 'u'.
		/// </summary>
		public static readonly SoundResource bought_wings = effectsBundle.add(new SoundResource("sounds/bought_wings"));
		public static readonly SoundResource button_interface = effectsBundle.add(new SoundResource("sounds/button_interface"));
		public static readonly SoundResource camera_on_off = effectsBundle.add(new SoundResource("sounds/camera_on_off"));
		public static readonly SoundResource car_failed = effectsBundle.add(new SoundResource("sounds/car_failed"));
		public static readonly SoundResource car_rides = effectsBundle.add(new SoundResource("sounds/car_rides"));
		/// <summary>
		/// Most char_an_ sounds have a _purple twin with the same base name; char_an_cough and
		/// char_an_scratching are the only ones without one.
		/// </summary>
		public static readonly SoundResource char_an_cough = effectsBundle.add(new SoundResource("sounds/char_an_cough"));
		public static readonly SoundResource char_an_died = effectsBundle.add(new SoundResource("sounds/char_an_died"));
		public static readonly SoundResource char_an_died_purple = effectsBundle.add(new SoundResource("sounds/char_an_died_purple"));
		public static readonly SoundResource char_an_fly = effectsBundle.add(new SoundResource("sounds/char_an_fly"));
		public static readonly SoundResource char_an_fly_from_lamp = effectsBundle.add(new SoundResource("sounds/char_an_fly_from_lamp"));
		public static readonly SoundResource char_an_fly_from_lamp_purple = effectsBundle.add(new SoundResource("sounds/char_an_fly_from_lamp_purple"));
		public static readonly SoundResource char_an_fly_purple = effectsBundle.add(new SoundResource("sounds/char_an_fly_purple"));
		public static readonly SoundResource char_an_fly_rebound = effectsBundle.add(new SoundResource("sounds/char_an_fly_rebound"));
		public static readonly SoundResource char_an_fly_rebound_purple = effectsBundle.add(new SoundResource("sounds/char_an_fly_rebound_purple"));
		public static readonly SoundResource char_an_grabslamp = effectsBundle.add(new SoundResource("sounds/char_an_grabslamp"));
		public static readonly SoundResource char_an_grabslamp_purple = effectsBundle.add(new SoundResource("sounds/char_an_grabslamp_purple"));
		public static readonly SoundResource char_an_happy2 = effectsBundle.add(new SoundResource("sounds/char_an_happy2"));
		public static readonly SoundResource char_an_happy2_purple = effectsBundle.add(new SoundResource("sounds/char_an_happy2_purple"));
		public static readonly SoundResource char_an_hit = effectsBundle.add(new SoundResource("sounds/char_an_hit"));
		public static readonly SoundResource char_an_hit_purple = effectsBundle.add(new SoundResource("sounds/char_an_hit_purple"));
		public static readonly SoundResource char_an_impatient = effectsBundle.add(new SoundResource("sounds/char_an_impatient"));
		public static readonly SoundResource char_an_impatient_purple = effectsBundle.add(new SoundResource("sounds/char_an_impatient_purple"));
		public static readonly SoundResource char_an_impossible_pull = effectsBundle.add(new SoundResource("sounds/char_an_impossible_pull"));
		public static readonly SoundResource char_an_impossible_pull_purple = effectsBundle.add(new SoundResource("sounds/char_an_impossible_pull_purple"));
		public static readonly SoundResource char_an_sad = effectsBundle.add(new SoundResource("sounds/char_an_sad"));
		public static readonly SoundResource char_an_sad_purple = effectsBundle.add(new SoundResource("sounds/char_an_sad_purple"));
		public static readonly SoundResource char_an_scratching = effectsBundle.add(new SoundResource("sounds/char_an_scratching"));
		public static readonly SoundResource char_an_sleep = effectsBundle.add(new SoundResource("sounds/char_an_sleep"));
		public static readonly SoundResource char_an_sleep2 = effectsBundle.add(new SoundResource("sounds/char_an_sleep2"));
		public static readonly SoundResource char_an_sleep2_purple = effectsBundle.add(new SoundResource("sounds/char_an_sleep2_purple"));
		public static readonly SoundResource char_an_sleep3 = effectsBundle.add(new SoundResource("sounds/char_an_sleep3"));
		public static readonly SoundResource char_an_sleep3_purple = effectsBundle.add(new SoundResource("sounds/char_an_sleep3_purple"));
		/// <summary>
		/// char_an_sleep_purple comes after char_an_sleep3_purple, and char_an_fly_purple after
		/// char_an_fly_from_lamp_purple, because ordinal order puts '_' after digits and 'f' before
		/// 'p'.
		/// </summary>
		public static readonly SoundResource char_an_sleep_purple = effectsBundle.add(new SoundResource("sounds/char_an_sleep_purple"));
		/// <summary>
		/// char_returns and char_returns_purple pair the same way as the char_an_ sounds;
		/// char_hits_char and char_pull have no purple twin.
		/// </summary>
		public static readonly SoundResource char_hits_char = effectsBundle.add(new SoundResource("sounds/char_hits_char"));
		public static readonly SoundResource char_pull = effectsBundle.add(new SoundResource("sounds/char_pull"));
		public static readonly SoundResource char_returns = effectsBundle.add(new SoundResource("sounds/char_returns"));
		public static readonly SoundResource char_returns_purple = effectsBundle.add(new SoundResource("sounds/char_returns_purple"));
		/// <summary>
		/// Every line from here down to sticky_fall still goes into effectsBundle; only the music
		/// below uses other bundles.
		/// </summary>
		public static readonly SoundResource effect_electric = effectsBundle.add(new SoundResource("sounds/effect_electric"));
		public static readonly SoundResource fluff_flies = effectsBundle.add(new SoundResource("sounds/fluff_flies"));
		public static readonly SoundResource insect_hits_lamp = effectsBundle.add(new SoundResource("sounds/insect_hits_lamp"));
		public static readonly SoundResource interface_switch_on = effectsBundle.add(new SoundResource("sounds/interface_switch_on"));
		public static readonly SoundResource ladybug_click = effectsBundle.add(new SoundResource("sounds/ladybug_click"));
		public static readonly SoundResource ladybug_step = effectsBundle.add(new SoundResource("sounds/ladybug_step"));
		public static readonly SoundResource laser_camera_alarm = effectsBundle.add(new SoundResource("sounds/laser_camera_alarm"));
		public static readonly SoundResource laser_death = effectsBundle.add(new SoundResource("sounds/laser_death"));
		public static readonly SoundResource laser_router_click = effectsBundle.add(new SoundResource("sounds/laser_router_click"));
		public static readonly SoundResource laser_start = effectsBundle.add(new SoundResource("sounds/laser_start"));
		public static readonly SoundResource level_select_transition = effectsBundle.add(new SoundResource("sounds/level_select_transition"));
		public static readonly SoundResource level_win = effectsBundle.add(new SoundResource("sounds/level_win"));
		public static readonly SoundResource lightning = effectsBundle.add(new SoundResource("sounds/lightning"));
		public static readonly SoundResource pack_win = effectsBundle.add(new SoundResource("sounds/pack_win"));
		public static readonly SoundResource paper_on_locked_pack = effectsBundle.add(new SoundResource("sounds/paper_on_locked_pack"));
		public static readonly SoundResource particles_jump_bonus_appear = effectsBundle.add(new SoundResource("sounds/particles_jump_bonus_appear"));
		/// <summary>
		/// Two level-complete sounds: one named for 'excellent', and one whose name lists good,
		/// great and perfect together.
		/// </summary>
		public static readonly SoundResource particles_level_complete_excellent = effectsBundle.add(new SoundResource("sounds/particles_level_complete_excellent"));
		public static readonly SoundResource particles_level_complete_good_great_perfect = effectsBundle.add(new SoundResource("sounds/particles_level_complete_good_great_perfect"));
		public static readonly SoundResource platform_falls = effectsBundle.add(new SoundResource("sounds/platform_falls"));
		public static readonly SoundResource platform_shakes = effectsBundle.add(new SoundResource("sounds/platform_shakes"));
		public static readonly SoundResource portal = effectsBundle.add(new SoundResource("sounds/portal"));
		public static readonly SoundResource pull_ladder = effectsBundle.add(new SoundResource("sounds/pull_ladder"));
		public static readonly SoundResource revolute_always_twists = effectsBundle.add(new SoundResource("sounds/revolute_always_twists"));
		public static readonly SoundResource revolute_turn = effectsBundle.add(new SoundResource("sounds/revolute_turn"));
		public static readonly SoundResource start_tip = effectsBundle.add(new SoundResource("sounds/start_tip"));
		public static readonly SoundResource sticky = effectsBundle.add(new SoundResource("sounds/sticky"));
		public static readonly SoundResource sticky_fall = effectsBundle.add(new SoundResource("sounds/sticky_fall"));

		/// <summary>
		/// Music uses MusicResource with paths under music/, and each track goes into the bundle of
		/// its own list. IntroMusic's intro_start is declared in a separate ContentBundle and
		/// belongs to neither bundle here.
		/// </summary>
		public static readonly MusicResource menu_theme = menuMusicBundle.add(new MusicResource("music/menu_theme"));
		public static readonly MusicResource loc_theme = locMusicBundle.add(new MusicResource("music/loc_theme"));

		/// <summary>
		/// These arrays read menu_theme and loc_theme, so they must stay below those fields; placed
		/// above them, textual initialisation order would fill them with null. Each holds one
		/// track, so a second track for a list needs a new field added to the matching bundle and
		/// an entry here.
		/// </summary>
		public static readonly MusicResource[] MENU_MUSIC_LIST = { menu_theme };
		public static readonly MusicResource[] LOC_MUSIC_LIST = { loc_theme };
	}
}
