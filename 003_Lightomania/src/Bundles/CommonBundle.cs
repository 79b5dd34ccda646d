/*
 * Declares the game's shared assets as static read-only handles, each built from a slash-separated
 * path grouped by folder prefix into characters, fonts, particles and ui. Sprite and font handles
 * carry only their path, while every movie-clip handle also gets a depends delegate returning the
 * resources that clip is assembled from, some of them owned by LocBundle and PackScreenBundle. The
 * delegates are lambdas, so a clip may name fields declared further down: static initializers run
 * top to bottom, but a field inside a lambda is read only when the lambda is called. Clips can
 * list other clips, so dependencies form chains, for example mcSoundsSettingsDialog to
 * mcVolumeSlider to its line and button clips to three slider sprites.
 */
using RallaTo.Engine.Resources;

namespace Lightomania.Bundles
{
    /// <summary>
    /// Every member is static readonly, so all code that names a handle gets the same object, and
    /// each field is assigned once, by the type initializer, before the first static field of the
    /// class is read.
    /// </summary>
    public class CommonBundle : ContentBundle
	{
        /// <summary>
        /// The delegate is stored through an object initializer, which runs after the
        /// MovieClipResource constructor returns, so that constructor cannot see depends set.
        /// Eleven of the twelve entries come from LocBundle and one, pl_tv, from this class.
        /// Because pl_tv is assigned on the next line, it is still null while this initializer
        /// runs; reading it here directly instead of inside the lambda would store null. Each call
        /// builds a fresh array, so changing the returned array has no effect on later calls.
        /// </summary>
        public static readonly MovieClipResource animation_tv = new MovieClipResource("characters/CommonBundle/animation_tv") { depends = () => new object[] { LocBundle.back01_wall, LocBundle.back01_floor, LocBundle.char_horn_left, LocBundle.char_horn_right, LocBundle.char_body_forstatic2, LocBundle.char_hand, LocBundle.char_eye, LocBundle.char_pupil, LocBundle.hit_mouth, pl_tv, LocBundle.char_body_forstatic, LocBundle.char_red_mouth_static } };
        /// <summary>
        /// Declared after animation_tv, which names it; the order works only because the reference
        /// sits inside animation_tv's lambda. Trace: the initializer on the line above runs while
        /// pl_tv is null, this line assigns it, and a later call to animation_tv.depends returns
        /// the assigned sprite.
        /// </summary>
        public static readonly SpriteResource pl_tv = new SpriteResource("characters/CommonBundle/pl_tv");
		/// <summary>
		/// The only FontResource in the bundle and the only entry under the fonts folder; like the
		/// sprites, it sets no dependencies.
		/// </summary>
		public static readonly FontResource font1 = new FontResource("fonts/CommonBundle/font1");
        /// <summary>
        /// The particle sprites from here to star carry only a path and read no other field, so
        /// their declaration order has no effect on what any of them holds.
        /// </summary>
        public static readonly SpriteResource ball = new SpriteResource("particles/CommonBundle/ball");
        public static readonly SpriteResource ball_star = new SpriteResource("particles/CommonBundle/ball_star");
        public static readonly SpriteResource dust = new SpriteResource("particles/CommonBundle/dust");
        public static readonly SpriteResource dust_particle1 = new SpriteResource("particles/CommonBundle/dust_particle1");
        public static readonly SpriteResource lamp_shine_ball = new SpriteResource("particles/CommonBundle/lamp_shine_ball");
        public static readonly SpriteResource star = new SpriteResource("particles/CommonBundle/star");
        /// <summary>
        /// shop_shine is declared far below; the lambda defers the read, so a call made after the
        /// type initializer finishes gets the assigned sprite. A call made while the initializer is
        /// still running would instead see null for any field not yet reached.
        /// </summary>
        public static readonly MovieClipResource buy_button_shine_anim = new MovieClipResource("ui/CommonBundle/anim/interface/buy_button_shine_anim") { depends = () => new object[] { shop_shine } };
        /// <summary>
        /// Both purchase animations list buy_full_version_anim_lamp and box_green1, and the second
        /// adds char_buy_full_version, so replacing either shared field changes what both clips
        /// return as dependencies.
        /// </summary>
        public static readonly MovieClipResource buy_full_version_animation_1 = new MovieClipResource("ui/CommonBundle/anim/interface/buy_full_version_animation_1") { depends = () => new object[] { buy_full_version_anim_lamp, box_green1 } };
        public static readonly MovieClipResource buy_full_version_animation_2 = new MovieClipResource("ui/CommonBundle/anim/interface/buy_full_version_animation_2") { depends = () => new object[] { buy_full_version_anim_lamp, char_buy_full_version, box_green1 } };
        /// <summary>
        /// Three-level chain: chars_on_pipe lists pipe_wall and the clip level_complete_chars,
        /// which in turn lists menu_char_red and menu_char_purple. Following depends from here
        /// reaches one further clip and three sprites.
        /// </summary>
        public static readonly MovieClipResource chars_on_pipe = new MovieClipResource("ui/CommonBundle/anim/interface/chars_on_pipe") { depends = () => new object[] { pipe_wall, level_complete_chars } };
        /// <summary>
        /// Lists the on and off sprites, both plain sprites declared further down at the
        /// ui/CommonBundle root.
        /// </summary>
        public static readonly MovieClipResource flash_activation = new MovieClipResource("ui/CommonBundle/anim/interface/flash_activation") { depends = () => new object[] { flash_off, flash_on } };
        /// <summary>
        /// The three parts come from the effects/effects_parts folder, unlike the flash_on and
        /// flash_off sprites used just above; the names are used exactly as declared.
        /// </summary>
        public static readonly MovieClipResource flash_effect_static = new MovieClipResource("ui/CommonBundle/anim/interface/flash_effect_static") { depends = () => new object[] { liggt_glowing, light_base, flash_element_little } };
        public static readonly MovieClipResource formula_back = new MovieClipResource("ui/CommonBundle/anim/interface/formula_back") { depends = () => new object[] { tips_3 } };
        public static readonly MovieClipResource free_version = new MovieClipResource("ui/CommonBundle/anim/interface/free_version") { depends = () => new object[] { free_label } };
        /// <summary>
        /// Declared after chars_on_pipe, which depends on it; the lambda in chars_on_pipe resolves
        /// it only when called, not while this line runs.
        /// </summary>
        public static readonly MovieClipResource level_complete_chars = new MovieClipResource("ui/CommonBundle/anim/interface/level_complete_chars") { depends = () => new object[] { menu_char_red, menu_char_purple } };
        /// <summary>
        /// All three entries belong to PackScreenBundle. Reading a static field of that class
        /// inside the lambda makes its type initializer run first if it has not yet, so calling
        /// this delegate can start PackScreenBundle's initialization even if nothing else has
        /// touched that class.
        /// </summary>
        public static readonly MovieClipResource lock_front = new MovieClipResource("ui/CommonBundle/anim/interface/lock_front") { depends = () => new object[] { PackScreenBundle.lock_hole, PackScreenBundle.lock_el1, PackScreenBundle.lock_el2 } };
        /// <summary>
        /// Five decor clips (this one, movie_tips_dialog_decor, select_pack_panel_decor,
        /// skip_level_dialog_decor and wings_shop_panel_decor) list the same eight sprites, dek1 to
        /// dek8. This one and select_pack_panel_decor put dek6 before dek7, while the other three
        /// swap those two, so replacing one dek field affects all five lists.
        /// </summary>
        public static readonly MovieClipResource locked_pack_info_panel_decor = new MovieClipResource("ui/CommonBundle/anim/interface/locked_pack_info_panel_decor") { depends = () => new object[] { dek2, dek3, dek4, dek5, dek6, dek7, dek1, dek8 } };
        public static readonly MovieClipResource movie_button_tip = new MovieClipResource("ui/CommonBundle/anim/interface/movie_button_tip") { depends = () => new object[] { tips_4 } };
        /// <summary>
        /// Same set as locked_pack_info_panel_decor with dek7 ahead of dek6; each lambda builds its
        /// own array, so the five decor lists never share an array instance.
        /// </summary>
        public static readonly MovieClipResource movie_tips_dialog_decor = new MovieClipResource("ui/CommonBundle/anim/interface/movie_tips_dialog_decor") { depends = () => new object[] { dek2, dek3, dek4, dek5, dek7, dek6, dek1, dek8 } };
        /// <summary>
        /// The longest list here, with 22 entries: nine sprites and thirteen loc_tip clips. Entries
        /// repeat across levels: tips_2a is listed directly and again inside loc_tip_2, and tips_3
        /// is reached through eight of the listed clips (loc_tip_1, 2, 4, 6, 7, 11, 16 and 17), so
        /// anything that follows depends from here meets the same sprite more than once.
        /// </summary>
        public static readonly MovieClipResource pause_menu_help = new MovieClipResource("ui/CommonBundle/anim/interface/pause_menu_help") { depends = () => new object[] { base_wooden_1, loc_tip_1, loc_tip_2, tips_2a, sticky_2, sticky_2_front, loc_tip_4, base_wooden_2, loc_tip_5, thorn_2, sticky_round_back, sticky_round_front, joint_revolute_touch_for_tip, loc_tip_6, loc_tip_7, loc_tip_8, loc_tip_9, loc_tip_10, loc_tip_11, loc_tip_12, loc_tip_16, loc_tip_17 } };
        public static readonly MovieClipResource select_pack_panel_decor = new MovieClipResource("ui/CommonBundle/anim/interface/select_pack_panel_decor") { depends = () => new object[] { dek2, dek3, dek4, dek5, dek6, dek7, dek1, dek8 } };
        public static readonly MovieClipResource skip_level_dialog_decor = new MovieClipResource("ui/CommonBundle/anim/interface/skip_level_dialog_decor") { depends = () => new object[] { dek2, dek3, dek4, dek5, dek7, dek6, dek1, dek8 } };
        /// <summary>
        /// Lists the four edge sprites of the hole in the order bottom, right, top, left, all
        /// declared near the end of the class.
        /// </summary>
        public static readonly MovieClipResource ventilation_hole = new MovieClipResource("ui/CommonBundle/anim/interface/ventilation_hole") { depends = () => new object[] { ventilation_hole_bottom, ventilation_hole_right, ventilation_hole_top, ventilation_hole_left } };
        /// <summary>
        /// Built from one row sprite and one column element sprite, both declared further down and
        /// read only when the lambda runs.
        /// </summary>
        public static readonly MovieClipResource ventilation_hole_grid = new MovieClipResource("ui/CommonBundle/anim/interface/ventilation_hole_grid") { depends = () => new object[] { ventilation_grid_row, grid_column_element } };
        public static readonly MovieClipResource wings_shop_panel_decor = new MovieClipResource("ui/CommonBundle/anim/interface/wings_shop_panel_decor") { depends = () => new object[] { dek2, dek3, dek4, dek5, dek7, dek6, dek1, dek8 } };
        /// <summary>
        /// Shares tip_laser_el2 and tip_laser_el3 with loc_tip_17, which adds tips_3; tip_laser_el3
        /// also appears in loc_tip_12 and loc_tip_16.
        /// </summary>
        public static readonly MovieClipResource laser_tip = new MovieClipResource("ui/CommonBundle/anim/laser_tip") { depends = () => new object[] { tip_laser_el2, tip_laser_el3 } };
        /// <summary>
        /// The loc_tip clips are declared in string order of their names, so loc_tip_10 to
        /// loc_tip_17 sit between loc_tip_1 and loc_tip_2. None of them reads another field outside
        /// its lambda, so that order has no effect on their values.
        /// </summary>
        public static readonly MovieClipResource loc_tip_1 = new MovieClipResource("ui/CommonBundle/anim/loc_tip_1") { depends = () => new object[] { tips_1, tips_4, tips_3, tips_7, tips_6 } };
        public static readonly MovieClipResource loc_tip_10 = new MovieClipResource("ui/CommonBundle/anim/loc_tip_10") { depends = () => new object[] { tip18_el1, tip18_el2, tip18_el3, tips_2b } };
        public static readonly MovieClipResource loc_tip_11 = new MovieClipResource("ui/CommonBundle/anim/loc_tip_11") { depends = () => new object[] { cam_tip_el1, tips_3, tips_1, camera_area_green, tips_10, tips_5 } };
        public static readonly MovieClipResource loc_tip_12 = new MovieClipResource("ui/CommonBundle/anim/loc_tip_12") { depends = () => new object[] { tip_laser_el1, tip_laser_el2, tips_10, tips_5, tip_laser_el3 } };
        /// <summary>
        /// loc_tip_13, loc_tip_15 and loc_tip_16 share the two arrow sprites; tips_4 is also in all
        /// three, and the last two add tips_3.
        /// </summary>
        public static readonly MovieClipResource loc_tip_13 = new MovieClipResource("ui/CommonBundle/anim/loc_tip_13") { depends = () => new object[] { tips_4, arrow_tip1, arrow_tip2 } };
        public static readonly MovieClipResource loc_tip_14 = new MovieClipResource("ui/CommonBundle/anim/loc_tip_14") { depends = () => new object[] { tip_laser_el4 } };
        public static readonly MovieClipResource loc_tip_15 = new MovieClipResource("ui/CommonBundle/anim/loc_tip_15") { depends = () => new object[] { tips_3, tips_4, arrow_tip1, arrow_tip2 } };
        public static readonly MovieClipResource loc_tip_16 = new MovieClipResource("ui/CommonBundle/anim/loc_tip_16") { depends = () => new object[] { sensor_for_arrows, tips_4, tip_laser_el3, tips_3, arrow_tip1, arrow_tip2 } };
        public static readonly MovieClipResource loc_tip_17 = new MovieClipResource("ui/CommonBundle/anim/loc_tip_17") { depends = () => new object[] { tip_laser_el2, tip_laser_el3, tips_3 } };
        public static readonly MovieClipResource loc_tip_2 = new MovieClipResource("ui/CommonBundle/anim/loc_tip_2") { depends = () => new object[] { tips_2, tips_3, tips_11, tips_2a } };
        public static readonly MovieClipResource loc_tip_3 = new MovieClipResource("ui/CommonBundle/anim/loc_tip_3") { depends = () => new object[] { tips_8, tips_3, tips_9 } };
        public static readonly MovieClipResource loc_tip_4 = new MovieClipResource("ui/CommonBundle/anim/loc_tip_4") { depends = () => new object[] { tips_3, tips_2b } };
        public static readonly MovieClipResource loc_tip_5 = new MovieClipResource("ui/CommonBundle/anim/loc_tip_5") { depends = () => new object[] { tips_10, tips_5 } };
        public static readonly MovieClipResource loc_tip_6 = new MovieClipResource("ui/CommonBundle/anim/loc_tip_6") { depends = () => new object[] { tips_3, tips_4 } };
        public static readonly MovieClipResource loc_tip_7 = new MovieClipResource("ui/CommonBundle/anim/loc_tip_7") { depends = () => new object[] { tips_2, tips_12, tips_3, tips_2b } };
        /// <summary>
        /// loc_tip_8 and loc_tip_9 list the same six sprites; only the order differs, with tip19_el
        /// last here and third in loc_tip_9.
        /// </summary>
        public static readonly MovieClipResource loc_tip_8 = new MovieClipResource("ui/CommonBundle/anim/loc_tip_8") { depends = () => new object[] { tip15_car_cabin, tip16_car_dr, tip17_el1, tip17_el2, tips_4, tip19_el } };
        public static readonly MovieClipResource loc_tip_9 = new MovieClipResource("ui/CommonBundle/anim/loc_tip_9") { depends = () => new object[] { tip15_car_cabin, tip16_car_dr, tip19_el, tips_4, tip17_el1, tip17_el2 } };
        /// <summary>
        /// Depends on the clip mcSingleConfetti, declared on the next line; the chain runs
        /// mcConfettiFall to mcSingleConfetti to confetti_element, one clip and one sprite below
        /// this one.
        /// </summary>
        public static readonly MovieClipResource mcConfettiFall = new MovieClipResource("ui/CommonBundle/anim/mcConfettiFall") { depends = () => new object[] { mcSingleConfetti } };
        public static readonly MovieClipResource mcSingleConfetti = new MovieClipResource("ui/CommonBundle/anim/mcSingleConfetti") { depends = () => new object[] { confetti_element } };
        /// <summary>
        /// Shares mcSingleConfetti with mcConfettiFall, so both confetti clips reach the same
        /// confetti_element sprite through it.
        /// </summary>
        public static readonly MovieClipResource mcWinScreenConfetti = new MovieClipResource("ui/CommonBundle/anim/mcWinScreenConfetti") { depends = () => new object[] { mcSingleConfetti } };
        /// <summary>
        /// Reuses tips_8 and tips_3 with loc_tip_3 and adds tips_13 and tips_14, which no loc_tip
        /// clip lists.
        /// </summary>
        public static readonly MovieClipResource wings_tip = new MovieClipResource("ui/CommonBundle/anim/wings_tip") { depends = () => new object[] { tips_8, tips_3, tips_13, tips_14 } };
        /// <summary>
        /// From here on most ui sprites are plain paths whose initializers read no other field, so
        /// their positions in the class can change without altering any value.
        /// </summary>
        public static readonly SpriteResource award_jump = new SpriteResource("ui/CommonBundle/award_jump");
        public static readonly SpriteResource big_arrow = new SpriteResource("ui/CommonBundle/big_arrow");
        public static readonly SpriteResource black_panel_bg = new SpriteResource("ui/CommonBundle/black_panel_bg");
        public static readonly SpriteResource blue_panel_bg = new SpriteResource("ui/CommonBundle/blue_panel_bg");
        /// <summary>
        /// The only clip whose delegate names no resource; a call returns a zero-length array, not
        /// null. The path spells McWoolTextBtn with a capital M while the field starts lowercase,
        /// the same pattern as the clips under controls, dialogs and icons.
        /// </summary>
        public static readonly MovieClipResource mcWoolTextBtn = new MovieClipResource("ui/CommonBundle/buttons/McWoolTextBtn") { depends = () => new object[] { } };
        public static readonly SpriteResource btn_buy_blue = new SpriteResource("ui/CommonBundle/buttons/btn_buy_blue");
        public static readonly SpriteResource btn_buy_blue_down = new SpriteResource("ui/CommonBundle/buttons/btn_buy_blue_down");
        public static readonly SpriteResource btn_buy_red = new SpriteResource("ui/CommonBundle/buttons/btn_buy_red");
        public static readonly SpriteResource btn_buy_red_down = new SpriteResource("ui/CommonBundle/buttons/btn_buy_red_down");
        public static readonly SpriteResource btn_wool_down = new SpriteResource("ui/CommonBundle/buttons/btn_wool_down");
        public static readonly SpriteResource btn_wool_up = new SpriteResource("ui/CommonBundle/buttons/btn_wool_up");
        public static readonly SpriteResource button_back = new SpriteResource("ui/CommonBundle/buttons/button_back");
        public static readonly SpriteResource button_facebook = new SpriteResource("ui/CommonBundle/buttons/button_facebook");
        public static readonly SpriteResource button_lamp_blick = new SpriteResource("ui/CommonBundle/buttons/button_lamp_blick");
        /// <summary>
        /// Twelve language buttons, one sprite per three-letter code from bra to ukr, each with no
        /// dependencies; the codes are used exactly as written in the paths.
        /// </summary>
        public static readonly SpriteResource button_language_bra = new SpriteResource("ui/CommonBundle/buttons/button_language_bra");
        public static readonly SpriteResource button_language_chn = new SpriteResource("ui/CommonBundle/buttons/button_language_chn");
        public static readonly SpriteResource button_language_deu = new SpriteResource("ui/CommonBundle/buttons/button_language_deu");
        public static readonly SpriteResource button_language_esp = new SpriteResource("ui/CommonBundle/buttons/button_language_esp");
        public static readonly SpriteResource button_language_fra = new SpriteResource("ui/CommonBundle/buttons/button_language_fra");
        public static readonly SpriteResource button_language_gbr = new SpriteResource("ui/CommonBundle/buttons/button_language_gbr");
        public static readonly SpriteResource button_language_ita = new SpriteResource("ui/CommonBundle/buttons/button_language_ita");
        public static readonly SpriteResource button_language_jpn = new SpriteResource("ui/CommonBundle/buttons/button_language_jpn");
        public static readonly SpriteResource button_language_kor = new SpriteResource("ui/CommonBundle/buttons/button_language_kor");
        public static readonly SpriteResource button_language_ndl = new SpriteResource("ui/CommonBundle/buttons/button_language_ndl");
        public static readonly SpriteResource button_language_rus = new SpriteResource("ui/CommonBundle/buttons/button_language_rus");
        public static readonly SpriteResource button_language_ukr = new SpriteResource("ui/CommonBundle/buttons/button_language_ukr");
        public static readonly SpriteResource button_tweet = new SpriteResource("ui/CommonBundle/buttons/button_tweet");
        public static readonly SpriteResource button_walkthrough = new SpriteResource("ui/CommonBundle/buttons/button_walkthrough");
        public static readonly SpriteResource buttons_panel_back_bottom = new SpriteResource("ui/CommonBundle/buttons/buttons_panel_back_bottom");
        public static readonly SpriteResource buttons_panel_back_top = new SpriteResource("ui/CommonBundle/buttons/buttons_panel_back_top");
        public static readonly SpriteResource buttons_panel_button_back = new SpriteResource("ui/CommonBundle/buttons/buttons_panel_button_back");
        /// <summary>
        /// These three sprites live under buy_full_version_anim_parts and are the parts named by
        /// the two buy_full_version_animation clips.
        /// </summary>
        public static readonly SpriteResource box_green1 = new SpriteResource("ui/CommonBundle/buy_full_version_anim_parts/box_green1");
        public static readonly SpriteResource buy_full_version_anim_lamp = new SpriteResource("ui/CommonBundle/buy_full_version_anim_parts/buy_full_version_anim_lamp");
        public static readonly SpriteResource char_buy_full_version = new SpriteResource("ui/CommonBundle/buy_full_version_anim_parts/char_buy_full_version");
        public static readonly SpriteResource camera_area_green = new SpriteResource("ui/CommonBundle/camera_area_green");
        public static readonly SpriteResource capture_back = new SpriteResource("ui/CommonBundle/capture_back");
        public static readonly SpriteResource capture_figures = new SpriteResource("ui/CommonBundle/capture_figures");
        public static readonly SpriteResource confetti_element = new SpriteResource("ui/CommonBundle/confetti_element");
        /// <summary>
        /// Middle of the sound-settings chain: mcSoundsSettingsDialog lists this clip, which lists
        /// the line and button clips; mcVolumeSliderLine lists two back sprites and
        /// mcVolumeSliderButton one button sprite, so following depends from the dialog reaches
        /// three clips and three sprites.
        /// </summary>
        public static readonly MovieClipResource mcVolumeSlider = new MovieClipResource("ui/CommonBundle/controls/McVolumeSlider") { depends = () => new object[] { mcVolumeSliderLine, mcVolumeSliderButton } };
        /// <summary>
        /// Declared after mcVolumeSlider, which names it inside its lambda, so that forward
        /// reference resolves when depends is called, not during initialization.
        /// </summary>
        public static readonly MovieClipResource mcVolumeSliderButton = new MovieClipResource("ui/CommonBundle/controls/McVolumeSliderButton") { depends = () => new object[] { volume_slider_button } };
        public static readonly MovieClipResource mcVolumeSliderLine = new MovieClipResource("ui/CommonBundle/controls/McVolumeSliderLine") { depends = () => new object[] { volume_slider_back_el_1, volume_slider_back_el_2 } };
        public static readonly SpriteResource flare = new SpriteResource("ui/CommonBundle/controls/flare");
        /// <summary>
        /// The eight dek sprites are the entries shared by all five panel and dialog decor clips
        /// above.
        /// </summary>
        public static readonly SpriteResource dek1 = new SpriteResource("ui/CommonBundle/decor/dek1");
        public static readonly SpriteResource dek2 = new SpriteResource("ui/CommonBundle/decor/dek2");
        public static readonly SpriteResource dek3 = new SpriteResource("ui/CommonBundle/decor/dek3");
        public static readonly SpriteResource dek4 = new SpriteResource("ui/CommonBundle/decor/dek4");
        public static readonly SpriteResource dek5 = new SpriteResource("ui/CommonBundle/decor/dek5");
        public static readonly SpriteResource dek6 = new SpriteResource("ui/CommonBundle/decor/dek6");
        public static readonly SpriteResource dek7 = new SpriteResource("ui/CommonBundle/decor/dek7");
        public static readonly SpriteResource dek8 = new SpriteResource("ui/CommonBundle/decor/dek8");
        public static readonly SpriteResource pipe_wall = new SpriteResource("ui/CommonBundle/decor/pipe_wall");
        /// <summary>
        /// The only entry under dialogs; its one dependency is the slider clip, not any sprite
        /// directly.
        /// </summary>
        public static readonly MovieClipResource mcSoundsSettingsDialog = new MovieClipResource("ui/CommonBundle/dialogs/McSoundsSettingsDialog") { depends = () => new object[] { mcVolumeSlider } };
        public static readonly SpriteResource blusk = new SpriteResource("ui/CommonBundle/effects/effects_parts/blusk");
        public static readonly SpriteResource flash_element_little = new SpriteResource("ui/CommonBundle/effects/effects_parts/flash_element_little");
        public static readonly SpriteResource liggt_glowing = new SpriteResource("ui/CommonBundle/effects/effects_parts/liggt_glowing");
        public static readonly SpriteResource light_base = new SpriteResource("ui/CommonBundle/effects/effects_parts/light_base");
        public static readonly SpriteResource flash_effect_inactive = new SpriteResource("ui/CommonBundle/flash_effect_inactive");
        public static readonly SpriteResource flash_off = new SpriteResource("ui/CommonBundle/flash_off");
        public static readonly SpriteResource flash_on = new SpriteResource("ui/CommonBundle/flash_on");
        public static readonly SpriteResource free_label = new SpriteResource("ui/CommonBundle/free_label");
        public static readonly SpriteResource grid_column_element = new SpriteResource("ui/CommonBundle/grid_column_element");
        public static readonly SpriteResource icon_by_levels = new SpriteResource("ui/CommonBundle/icon_by_levels");
        /// <summary>
        /// Lists wing, declared near the end of the class, and icon_by_levels from the line just
        /// above; both are read only when the delegate runs.
        /// </summary>
        public static readonly MovieClipResource mcBuyLevelsIcon = new MovieClipResource("ui/CommonBundle/icons/McBuyLevelsIcon") { depends = () => new object[] { wing, icon_by_levels } };
        /// <summary>
        /// The icon sprites below sit in the same icons folder as McBuyLevelsIcon but, unlike it,
        /// carry no dependencies.
        /// </summary>
        public static readonly SpriteResource icon_award = new SpriteResource("ui/CommonBundle/icons/icon_award");
        public static readonly SpriteResource icon_basket = new SpriteResource("ui/CommonBundle/icons/icon_basket");
        public static readonly SpriteResource icon_buy = new SpriteResource("ui/CommonBundle/icons/icon_buy");
        public static readonly SpriteResource icon_dustbin = new SpriteResource("ui/CommonBundle/icons/icon_dustbin");
        public static readonly SpriteResource icon_eject = new SpriteResource("ui/CommonBundle/icons/icon_eject");
        public static readonly SpriteResource icon_icloud = new SpriteResource("ui/CommonBundle/icons/icon_icloud");
        public static readonly SpriteResource icon_information = new SpriteResource("ui/CommonBundle/icons/icon_information");
        public static readonly SpriteResource icon_key = new SpriteResource("ui/CommonBundle/icons/icon_key");
        public static readonly SpriteResource icon_lamp = new SpriteResource("ui/CommonBundle/icons/icon_lamp");
        public static readonly SpriteResource icon_lock = new SpriteResource("ui/CommonBundle/icons/icon_lock");
        public static readonly SpriteResource icon_menu = new SpriteResource("ui/CommonBundle/icons/icon_menu");
        public static readonly SpriteResource icon_music = new SpriteResource("ui/CommonBundle/icons/icon_music");
        public static readonly SpriteResource icon_next = new SpriteResource("ui/CommonBundle/icons/icon_next");
        public static readonly SpriteResource icon_no = new SpriteResource("ui/CommonBundle/icons/icon_no");
        public static readonly SpriteResource icon_ok = new SpriteResource("ui/CommonBundle/icons/icon_ok");
        public static readonly SpriteResource icon_options = new SpriteResource("ui/CommonBundle/icons/icon_options");
        public static readonly SpriteResource icon_page = new SpriteResource("ui/CommonBundle/icons/icon_page");
        public static readonly SpriteResource icon_pause = new SpriteResource("ui/CommonBundle/icons/icon_pause");
        public static readonly SpriteResource icon_play = new SpriteResource("ui/CommonBundle/icons/icon_play");
        public static readonly SpriteResource icon_question = new SpriteResource("ui/CommonBundle/icons/icon_question");
        public static readonly SpriteResource icon_rating = new SpriteResource("ui/CommonBundle/icons/icon_rating");
        public static readonly SpriteResource icon_reset = new SpriteResource("ui/CommonBundle/icons/icon_reset");
        public static readonly SpriteResource icon_restore_purchases = new SpriteResource("ui/CommonBundle/icons/icon_restore_purchases");
        public static readonly SpriteResource icon_skip = new SpriteResource("ui/CommonBundle/icons/icon_skip");
        public static readonly SpriteResource icon_sound = new SpriteResource("ui/CommonBundle/icons/icon_sound");
        public static readonly SpriteResource jumps_panel_back = new SpriteResource("ui/CommonBundle/jumps_panel_back");
        public static readonly SpriteResource level_button_blocked = new SpriteResource("ui/CommonBundle/level_button_blocked");
        public static readonly SpriteResource level_button_lock = new SpriteResource("ui/CommonBundle/level_button_lock");
        public static readonly SpriteResource lightomania_name = new SpriteResource("ui/CommonBundle/lightomania_name");
        public static readonly SpriteResource loading_little = new SpriteResource("ui/CommonBundle/loading_little");
        public static readonly SpriteResource menu_back = new SpriteResource("ui/CommonBundle/menu_back");
        public static readonly SpriteResource menu_char_purple = new SpriteResource("ui/CommonBundle/menu_char_purple");
        public static readonly SpriteResource menu_char_red = new SpriteResource("ui/CommonBundle/menu_char_red");
        public static readonly SpriteResource panel_share = new SpriteResource("ui/CommonBundle/panel_share");
        public static readonly SpriteResource panel_yellow_text = new SpriteResource("ui/CommonBundle/panel_yellow_text");
        public static readonly SpriteResource paper_wing = new SpriteResource("ui/CommonBundle/paper_wing");
        public static readonly SpriteResource pixel = new SpriteResource("ui/CommonBundle/pixel");
        public static readonly SpriteResource pixel_transparent = new SpriteResource("ui/CommonBundle/pixel_transparent");
        public static readonly SpriteResource scroll_roller = new SpriteResource("ui/CommonBundle/scroll_roller");
        public static readonly SpriteResource shop_shine = new SpriteResource("ui/CommonBundle/shop_shine");
        public static readonly SpriteResource simple_blue_panel_bg = new SpriteResource("ui/CommonBundle/simple_blue_panel_bg");
        public static readonly SpriteResource tape_blue = new SpriteResource("ui/CommonBundle/tape_blue");
        public static readonly SpriteResource tape_purple = new SpriteResource("ui/CommonBundle/tape_purple");
        public static readonly SpriteResource tape_shadow = new SpriteResource("ui/CommonBundle/tape_shadow");
        public static readonly SpriteResource television_mask = new SpriteResource("ui/CommonBundle/television_mask");
        public static readonly SpriteResource tip_ring = new SpriteResource("ui/CommonBundle/tip_ring");
        /// <summary>
        /// The tips_parts sprites from here to tips_9 are the parts named by the loc_tip, laser_tip
        /// and wings_tip clips and by pause_menu_help.
        /// </summary>
        public static readonly SpriteResource arrow_tip1 = new SpriteResource("ui/CommonBundle/tips_parts/arrow_tip1");
        public static readonly SpriteResource arrow_tip2 = new SpriteResource("ui/CommonBundle/tips_parts/arrow_tip2");
        public static readonly SpriteResource base_wooden_1 = new SpriteResource("ui/CommonBundle/tips_parts/base_wooden_1");
        public static readonly SpriteResource base_wooden_2 = new SpriteResource("ui/CommonBundle/tips_parts/base_wooden_2");
        public static readonly SpriteResource cam_tip_el1 = new SpriteResource("ui/CommonBundle/tips_parts/cam_tip_el1");
        public static readonly SpriteResource joint_revolute_touch_for_tip = new SpriteResource("ui/CommonBundle/tips_parts/joint_revolute_touch_for_tip");
        public static readonly SpriteResource sensor_for_arrows = new SpriteResource("ui/CommonBundle/tips_parts/sensor_for_arrows");
        public static readonly SpriteResource sticky_2 = new SpriteResource("ui/CommonBundle/tips_parts/sticky_2");
        public static readonly SpriteResource sticky_2_front = new SpriteResource("ui/CommonBundle/tips_parts/sticky_2_front");
        public static readonly SpriteResource sticky_round_back = new SpriteResource("ui/CommonBundle/tips_parts/sticky_round_back");
        public static readonly SpriteResource sticky_round_front = new SpriteResource("ui/CommonBundle/tips_parts/sticky_round_front");
        public static readonly SpriteResource thorn_2 = new SpriteResource("ui/CommonBundle/tips_parts/thorn_2");
        public static readonly SpriteResource tip15_car_cabin = new SpriteResource("ui/CommonBundle/tips_parts/tip15_car_cabin");
        public static readonly SpriteResource tip16_car_dr = new SpriteResource("ui/CommonBundle/tips_parts/tip16_car_dr");
        public static readonly SpriteResource tip17_el1 = new SpriteResource("ui/CommonBundle/tips_parts/tip17_el1");
        public static readonly SpriteResource tip17_el2 = new SpriteResource("ui/CommonBundle/tips_parts/tip17_el2");
        public static readonly SpriteResource tip18_el1 = new SpriteResource("ui/CommonBundle/tips_parts/tip18_el1");
        public static readonly SpriteResource tip18_el2 = new SpriteResource("ui/CommonBundle/tips_parts/tip18_el2");
        public static readonly SpriteResource tip18_el3 = new SpriteResource("ui/CommonBundle/tips_parts/tip18_el3");
        public static readonly SpriteResource tip19_el = new SpriteResource("ui/CommonBundle/tips_parts/tip19_el");
        public static readonly SpriteResource tip_laser_el1 = new SpriteResource("ui/CommonBundle/tips_parts/tip_laser_el1");
        public static readonly SpriteResource tip_laser_el2 = new SpriteResource("ui/CommonBundle/tips_parts/tip_laser_el2");
        public static readonly SpriteResource tip_laser_el3 = new SpriteResource("ui/CommonBundle/tips_parts/tip_laser_el3");
        public static readonly SpriteResource tip_laser_el4 = new SpriteResource("ui/CommonBundle/tips_parts/tip_laser_el4");
        /// <summary>
        /// The tips_N sprites also follow string order (tips_1, tips_10 to tips_14, then tips_2),
        /// and tips_2, tips_2a and tips_2b are three separate sprites.
        /// </summary>
        public static readonly SpriteResource tips_1 = new SpriteResource("ui/CommonBundle/tips_parts/tips_1");
        public static readonly SpriteResource tips_10 = new SpriteResource("ui/CommonBundle/tips_parts/tips_10");
        public static readonly SpriteResource tips_11 = new SpriteResource("ui/CommonBundle/tips_parts/tips_11");
        public static readonly SpriteResource tips_12 = new SpriteResource("ui/CommonBundle/tips_parts/tips_12");
        public static readonly SpriteResource tips_13 = new SpriteResource("ui/CommonBundle/tips_parts/tips_13");
        public static readonly SpriteResource tips_14 = new SpriteResource("ui/CommonBundle/tips_parts/tips_14");
        public static readonly SpriteResource tips_2 = new SpriteResource("ui/CommonBundle/tips_parts/tips_2");
        public static readonly SpriteResource tips_2a = new SpriteResource("ui/CommonBundle/tips_parts/tips_2a");
        public static readonly SpriteResource tips_2b = new SpriteResource("ui/CommonBundle/tips_parts/tips_2b");
        /// <summary>
        /// tips_3 is named by twelve clips and tips_4 by eight, more than any other sprite here, so
        /// replacing either changes the dependency lists of many tip animations at once.
        /// </summary>
        public static readonly SpriteResource tips_3 = new SpriteResource("ui/CommonBundle/tips_parts/tips_3");
        public static readonly SpriteResource tips_4 = new SpriteResource("ui/CommonBundle/tips_parts/tips_4");
        public static readonly SpriteResource tips_5 = new SpriteResource("ui/CommonBundle/tips_parts/tips_5");
        public static readonly SpriteResource tips_6 = new SpriteResource("ui/CommonBundle/tips_parts/tips_6");
        public static readonly SpriteResource tips_7 = new SpriteResource("ui/CommonBundle/tips_parts/tips_7");
        public static readonly SpriteResource tips_8 = new SpriteResource("ui/CommonBundle/tips_parts/tips_8");
        public static readonly SpriteResource tips_9 = new SpriteResource("ui/CommonBundle/tips_parts/tips_9");
        /// <summary>
        /// The ventilation sprites feed the two ventilation clips: the row sprite goes to
        /// ventilation_hole_grid and the four side sprites to ventilation_hole.
        /// </summary>
        public static readonly SpriteResource ventilation_grid_row = new SpriteResource("ui/CommonBundle/ventilation_grid_row");
        public static readonly SpriteResource ventilation_hole_back = new SpriteResource("ui/CommonBundle/ventilation_hole_back");
        public static readonly SpriteResource ventilation_hole_bottom = new SpriteResource("ui/CommonBundle/ventilation_hole_bottom");
        public static readonly SpriteResource ventilation_hole_left = new SpriteResource("ui/CommonBundle/ventilation_hole_left");
        public static readonly SpriteResource ventilation_hole_right = new SpriteResource("ui/CommonBundle/ventilation_hole_right");
        public static readonly SpriteResource ventilation_hole_top = new SpriteResource("ui/CommonBundle/ventilation_hole_top");
        /// <summary>
        /// Two back sprites for mcVolumeSliderLine and, below, one button sprite for
        /// mcVolumeSliderButton; they are the last links of the sound-settings chain.
        /// </summary>
        public static readonly SpriteResource volume_slider_back_el_1 = new SpriteResource("ui/CommonBundle/volume_slider_back_el_1");
        public static readonly SpriteResource volume_slider_back_el_2 = new SpriteResource("ui/CommonBundle/volume_slider_back_el_2");
        public static readonly SpriteResource volume_slider_button = new SpriteResource("ui/CommonBundle/volume_slider_button");
        /// <summary>
        /// Second to last field assigned by the type initializer, yet mcBuyLevelsIcon names it from
        /// far above; that works only because the read sits inside a lambda that runs after
        /// initialization.
        /// </summary>
        public static readonly SpriteResource wing = new SpriteResource("ui/CommonBundle/wing");
        public static readonly SpriteResource wing_progress = new SpriteResource("ui/CommonBundle/wing_progress");
	}
}
