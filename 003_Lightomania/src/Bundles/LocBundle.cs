/*
 * LocBundle is a static catalogue of art handles for the game's locations: each public field wraps
 * one path string in a sprite, movie clip or font resource, grouped by path prefix. The static
 * constructor then gives every movie clip a `depends` delegate pointing at one private method, and
 * each method builds an array of the other resources that clip draws from. These are mostly
 * sprites from this class, a few CommonBundle entries, and in some cases other movie clips that
 * have their own `depends` lists. Field initializers run before the static constructor body, so
 * every field named in those arrays is already assigned when a delegate runs.
 */
using System;
using RallaTo.Engine.Resources;

namespace Lightomania.Bundles
{
	/// <summary>
	/// All content is static, so code reaches each resource as LocBundle.name. Instances carry no
	/// state of their own, and the type's one-time setup runs on first use of either the type or an
	/// instance.
	/// </summary>
	public class LocBundle : ContentBundle
	{
		/// <summary>
		/// These fields sit under backgrounds/LocBundle/location/ with no location number, unlike
		/// the numbered groups further down. Each is static readonly: the handle is built once
		/// during type initialization with its path as the only argument, and the reference cannot
		/// be replaced afterwards. None of the sprites in this group appears in any depends list
		/// below.
		/// </summary>
		public static readonly SpriteResource art1 = new SpriteResource("backgrounds/LocBundle/location/art1");
		public static readonly SpriteResource art2 = new SpriteResource("backgrounds/LocBundle/location/art2");
		public static readonly SpriteResource art3 = new SpriteResource("backgrounds/LocBundle/location/art3");
		public static readonly SpriteResource art4 = new SpriteResource("backgrounds/LocBundle/location/art4");
		/// <summary>
		/// Sprites that form a numbered run (blob1..blob4 here, and the crack, rope and web runs
		/// that follow) are separate fields, not an indexed collection. Code that wants a member of
		/// a run must name the field; the number cannot be computed into a lookup here.
		/// </summary>
		public static readonly SpriteResource blob1 = new SpriteResource("backgrounds/LocBundle/location/blob1");
		public static readonly SpriteResource blob2 = new SpriteResource("backgrounds/LocBundle/location/blob2");
		public static readonly SpriteResource blob3 = new SpriteResource("backgrounds/LocBundle/location/blob3");
		public static readonly SpriteResource blob4 = new SpriteResource("backgrounds/LocBundle/location/blob4");
		/// <summary>
		/// The circular_crack run has five members and crack_box has two. Adding a member means
		/// adding a field with a matching path string; nothing in this class enumerates the run.
		/// </summary>
		public static readonly SpriteResource circular_crack1 = new SpriteResource("backgrounds/LocBundle/location/circular_crack1");
		public static readonly SpriteResource circular_crack2 = new SpriteResource("backgrounds/LocBundle/location/circular_crack2");
		public static readonly SpriteResource circular_crack3 = new SpriteResource("backgrounds/LocBundle/location/circular_crack3");
		public static readonly SpriteResource circular_crack4 = new SpriteResource("backgrounds/LocBundle/location/circular_crack4");
		public static readonly SpriteResource circular_crack5 = new SpriteResource("backgrounds/LocBundle/location/circular_crack5");
		public static readonly SpriteResource crack_box1 = new SpriteResource("backgrounds/LocBundle/location/crack_box1");
		public static readonly SpriteResource crack_box2 = new SpriteResource("backgrounds/LocBundle/location/crack_box2");
		public static readonly SpriteResource mark_box1 = new SpriteResource("backgrounds/LocBundle/location/mark_box1");
		public static readonly SpriteResource mark_box2 = new SpriteResource("backgrounds/LocBundle/location/mark_box2");
		public static readonly SpriteResource mousetrap = new SpriteResource("backgrounds/LocBundle/location/mousetrap");
		/// <summary>
		/// The rope_fragment paths run from 1 to 5; rope_segment under elements/ further down is a
		/// separate resource with a different path prefix.
		/// </summary>
		public static readonly SpriteResource rope_fragment1 = new SpriteResource("backgrounds/LocBundle/location/rope_fragment1");
		public static readonly SpriteResource rope_fragment2 = new SpriteResource("backgrounds/LocBundle/location/rope_fragment2");
		public static readonly SpriteResource rope_fragment3 = new SpriteResource("backgrounds/LocBundle/location/rope_fragment3");
		public static readonly SpriteResource rope_fragment4 = new SpriteResource("backgrounds/LocBundle/location/rope_fragment4");
		public static readonly SpriteResource rope_fragment5 = new SpriteResource("backgrounds/LocBundle/location/rope_fragment5");
		/// <summary>
		/// The web sprites use a two-digit suffix (01..04), unlike the other runs, which use single
		/// digits. The path string repeats that suffix exactly, so the field name and the path stay
		/// in step.
		/// </summary>
		public static readonly SpriteResource s_web_01 = new SpriteResource("backgrounds/LocBundle/location/s_web_01");
		public static readonly SpriteResource s_web_02 = new SpriteResource("backgrounds/LocBundle/location/s_web_02");
		public static readonly SpriteResource s_web_03 = new SpriteResource("backgrounds/LocBundle/location/s_web_03");
		public static readonly SpriteResource s_web_04 = new SpriteResource("backgrounds/LocBundle/location/s_web_04");
		public static readonly SpriteResource sock = new SpriteResource("backgrounds/LocBundle/location/sock");
		public static readonly SpriteResource socket = new SpriteResource("backgrounds/LocBundle/location/socket");
		/// <summary>
		/// The torn_wallpaper run starts at 2 in both field names and paths. A field is only as
		/// valid as its path string; the name itself is never passed to the resource.
		/// </summary>
		public static readonly SpriteResource torn_wallpaper2 = new SpriteResource("backgrounds/LocBundle/location/torn_wallpaper2");
		public static readonly SpriteResource torn_wallpaper3 = new SpriteResource("backgrounds/LocBundle/location/torn_wallpaper3");
		public static readonly SpriteResource torn_wallpaper4 = new SpriteResource("backgrounds/LocBundle/location/torn_wallpaper4");
		public static readonly SpriteResource torn_wallpaper5 = new SpriteResource("backgrounds/LocBundle/location/torn_wallpaper5");
		public static readonly SpriteResource ventilation = new SpriteResource("backgrounds/LocBundle/location/ventilation");

		/// <summary>
		/// location01 background set: ceiling, floor and wall sprites share the back01_ prefix,
		/// followed by that location's props. Locations 02 to 04 below repeat the same
		/// ceiling/floor/wall triple under their own number.
		/// </summary>
		public static readonly SpriteResource back01_ceiling = new SpriteResource("backgrounds/LocBundle/location01/back01_ceiling");
		public static readonly SpriteResource back01_floor = new SpriteResource("backgrounds/LocBundle/location01/back01_floor");
		public static readonly SpriteResource back01_wall = new SpriteResource("backgrounds/LocBundle/location01/back01_wall");
		public static readonly SpriteResource flashlight = new SpriteResource("backgrounds/LocBundle/location01/flashlight");
		public static readonly SpriteResource jar_buttons = new SpriteResource("backgrounds/LocBundle/location01/jar_buttons");
		public static readonly SpriteResource skotch = new SpriteResource("backgrounds/LocBundle/location01/skotch");

		/// <summary>
		/// location02 background set. The three back02_ sprites follow the same ceiling/floor/wall
		/// pattern as location01, and the remaining fields are props that live only under the
		/// location02 folder.
		/// </summary>
		public static readonly SpriteResource back02_ceiling = new SpriteResource("backgrounds/LocBundle/location02/back02_ceiling");
		public static readonly SpriteResource back02_floor = new SpriteResource("backgrounds/LocBundle/location02/back02_floor");
		public static readonly SpriteResource back02_wall = new SpriteResource("backgrounds/LocBundle/location02/back02_wall");
		/// <summary>
		/// The egg and tableware runs are numbered 1 to 3 in both field name and path.
		/// </summary>
		public static readonly SpriteResource egg1 = new SpriteResource("backgrounds/LocBundle/location02/egg1");
		public static readonly SpriteResource egg2 = new SpriteResource("backgrounds/LocBundle/location02/egg2");
		public static readonly SpriteResource egg3 = new SpriteResource("backgrounds/LocBundle/location02/egg3");
		public static readonly SpriteResource fork = new SpriteResource("backgrounds/LocBundle/location02/fork");
		public static readonly SpriteResource milk = new SpriteResource("backgrounds/LocBundle/location02/milk");
		public static readonly SpriteResource milk_puddle = new SpriteResource("backgrounds/LocBundle/location02/milk_puddle");
		public static readonly SpriteResource plate = new SpriteResource("backgrounds/LocBundle/location02/plate");
		public static readonly SpriteResource sugar = new SpriteResource("backgrounds/LocBundle/location02/sugar");
		public static readonly SpriteResource tableware1 = new SpriteResource("backgrounds/LocBundle/location02/tableware1");
		public static readonly SpriteResource tableware2 = new SpriteResource("backgrounds/LocBundle/location02/tableware2");
		public static readonly SpriteResource tableware3 = new SpriteResource("backgrounds/LocBundle/location02/tableware3");

		/// <summary>
		/// location03 background set, again starting with the back03_ ceiling/floor/wall triple.
		/// The picture sprites are numbered 1 to 3.
		/// </summary>
		public static readonly SpriteResource back03_ceiling = new SpriteResource("backgrounds/LocBundle/location03/back03_ceiling");
		public static readonly SpriteResource back03_floor = new SpriteResource("backgrounds/LocBundle/location03/back03_floor");
		public static readonly SpriteResource back03_wall = new SpriteResource("backgrounds/LocBundle/location03/back03_wall");
		public static readonly SpriteResource car_toy = new SpriteResource("backgrounds/LocBundle/location03/car_toy");
		public static readonly SpriteResource pens = new SpriteResource("backgrounds/LocBundle/location03/pens");
		public static readonly SpriteResource picture1 = new SpriteResource("backgrounds/LocBundle/location03/picture1");
		public static readonly SpriteResource picture2 = new SpriteResource("backgrounds/LocBundle/location03/picture2");
		public static readonly SpriteResource picture3 = new SpriteResource("backgrounds/LocBundle/location03/picture3");
		public static readonly SpriteResource plane = new SpriteResource("backgrounds/LocBundle/location03/plane");

		/// <summary>
		/// location04 background set: back04_ triple plus a long run of decor_ sprites. Field names
		/// match their path segment exactly, including decor_diamonde_little, so a lookup by path
		/// text must use that spelling.
		/// </summary>
		public static readonly SpriteResource back04_ceiling = new SpriteResource("backgrounds/LocBundle/location04/back04_ceiling");
		public static readonly SpriteResource back04_floor = new SpriteResource("backgrounds/LocBundle/location04/back04_floor");
		public static readonly SpriteResource back04_wall = new SpriteResource("backgrounds/LocBundle/location04/back04_wall");
		public static readonly SpriteResource decor_coin1 = new SpriteResource("backgrounds/LocBundle/location04/decor_coin1");
		public static readonly SpriteResource decor_diamond_big = new SpriteResource("backgrounds/LocBundle/location04/decor_diamond_big");
		public static readonly SpriteResource decor_diamond_box = new SpriteResource("backgrounds/LocBundle/location04/decor_diamond_box");
		public static readonly SpriteResource decor_diamond_middle = new SpriteResource("backgrounds/LocBundle/location04/decor_diamond_middle");
		public static readonly SpriteResource decor_diamonde_little = new SpriteResource("backgrounds/LocBundle/location04/decor_diamonde_little");
		public static readonly SpriteResource decor_floor_metal_el_1 = new SpriteResource("backgrounds/LocBundle/location04/decor_floor_metal_el_1");
		/// <summary>
		/// The decor_money sprites run 1 to 7 and the money bags 1 to 2; each is a separate field
		/// with its own path.
		/// </summary>
		public static readonly SpriteResource decor_money1 = new SpriteResource("backgrounds/LocBundle/location04/decor_money1");
		public static readonly SpriteResource decor_money2 = new SpriteResource("backgrounds/LocBundle/location04/decor_money2");
		public static readonly SpriteResource decor_money3 = new SpriteResource("backgrounds/LocBundle/location04/decor_money3");
		public static readonly SpriteResource decor_money4 = new SpriteResource("backgrounds/LocBundle/location04/decor_money4");
		public static readonly SpriteResource decor_money5 = new SpriteResource("backgrounds/LocBundle/location04/decor_money5");
		public static readonly SpriteResource decor_money6 = new SpriteResource("backgrounds/LocBundle/location04/decor_money6");
		public static readonly SpriteResource decor_money7 = new SpriteResource("backgrounds/LocBundle/location04/decor_money7");
		public static readonly SpriteResource decor_money_bag1 = new SpriteResource("backgrounds/LocBundle/location04/decor_money_bag1");
		public static readonly SpriteResource decor_money_bag2 = new SpriteResource("backgrounds/LocBundle/location04/decor_money_bag2");
		public static readonly SpriteResource decor_wall_box1 = new SpriteResource("backgrounds/LocBundle/location04/decor_wall_box1");
		public static readonly SpriteResource decor_wall_box2 = new SpriteResource("backgrounds/LocBundle/location04/decor_wall_box2");
		public static readonly SpriteResource decor_wall_box3 = new SpriteResource("backgrounds/LocBundle/location04/decor_wall_box3");
		public static readonly SpriteResource decor_wall_metal_el_1 = new SpriteResource("backgrounds/LocBundle/location04/decor_wall_metal_el_1");
		/// <summary>
		/// Animated character clips under characters/LocBundle/char_animations/. Each of these
		/// movie clips gets a depends delegate in the static constructor. Most come in a plain and
		/// a _purple pair whose lists differ mainly in which body sprite they name, for example
		/// char_body_forstatic against char_body_forstatic2.
		/// </summary>
		public static readonly MovieClipResource char_an_breathe = new MovieClipResource("characters/LocBundle/char_animations/char_an_breathe");
		public static readonly MovieClipResource char_an_breathe_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_breathe_purple");
		public static readonly MovieClipResource char_an_cough_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_cough_purple");
		public static readonly MovieClipResource char_an_died = new MovieClipResource("characters/LocBundle/char_animations/char_an_died");
		public static readonly MovieClipResource char_an_died_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_died_purple");
		/// <summary>
		/// The electric clips are the exception to the body-part pattern: their lists name only two
		/// dedicated sprites each, not horns, hands or eyes.
		/// </summary>
		public static readonly MovieClipResource char_an_electric = new MovieClipResource("characters/LocBundle/char_animations/char_an_electric");
		public static readonly MovieClipResource char_an_electric_lamp = new MovieClipResource("characters/LocBundle/char_animations/char_an_electric_lamp");
		/// <summary>
		/// The fly clips come in four forms (plain fly, from_lamp, rebound, to_lamp), each with a
		/// _purple twin. Their lists use the moving-body sprites char_body and char_body2, not the
		/// _forstatic pair.
		/// </summary>
		public static readonly MovieClipResource char_an_fly = new MovieClipResource("characters/LocBundle/char_animations/char_an_fly");
		public static readonly MovieClipResource char_an_fly_from_lamp = new MovieClipResource("characters/LocBundle/char_animations/char_an_fly_from_lamp");
		public static readonly MovieClipResource char_an_fly_from_lamp_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_fly_from_lamp_purple");
		public static readonly MovieClipResource char_an_fly_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_fly_purple");
		public static readonly MovieClipResource char_an_fly_rebound = new MovieClipResource("characters/LocBundle/char_animations/char_an_fly_rebound");
		public static readonly MovieClipResource char_an_fly_rebound_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_fly_rebound_purple");
		public static readonly MovieClipResource char_an_fly_to_lamp = new MovieClipResource("characters/LocBundle/char_animations/char_an_fly_to_lamp");
		public static readonly MovieClipResource char_an_fly_to_lamp_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_fly_to_lamp_purple");
		public static readonly MovieClipResource char_an_grabslamp = new MovieClipResource("characters/LocBundle/char_animations/char_an_grabslamp");
		public static readonly MovieClipResource char_an_grabslamp_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_grabslamp_purple");
		public static readonly MovieClipResource char_an_happy2 = new MovieClipResource("characters/LocBundle/char_animations/char_an_happy2");
		public static readonly MovieClipResource char_an_happy2_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_happy2_purple");
		public static readonly MovieClipResource char_an_happy3 = new MovieClipResource("characters/LocBundle/char_animations/char_an_happy3");
		public static readonly MovieClipResource char_an_happy3_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_happy3_purple");
		public static readonly MovieClipResource char_an_hit = new MovieClipResource("characters/LocBundle/char_animations/char_an_hit");
		public static readonly MovieClipResource char_an_hit_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_hit_purple");
		public static readonly MovieClipResource char_an_impatient = new MovieClipResource("characters/LocBundle/char_animations/char_an_impatient");
		public static readonly MovieClipResource char_an_impatient_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_impatient_purple");
		public static readonly MovieClipResource char_an_impossible_pull = new MovieClipResource("characters/LocBundle/char_animations/char_an_impossible_pull");
		public static readonly MovieClipResource char_an_impossible_pull_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_impossible_pull_purple");
		public static readonly MovieClipResource char_an_post_hit = new MovieClipResource("characters/LocBundle/char_animations/char_an_post_hit");
		public static readonly MovieClipResource char_an_post_hit_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_post_hit_purple");
		public static readonly MovieClipResource char_an_pull = new MovieClipResource("characters/LocBundle/char_animations/char_an_pull");
		public static readonly MovieClipResource char_an_pull_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_pull_purple");
		public static readonly MovieClipResource char_an_push = new MovieClipResource("characters/LocBundle/char_animations/char_an_push");
		public static readonly MovieClipResource char_an_push_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_push_purple");
		public static readonly MovieClipResource char_an_sad = new MovieClipResource("characters/LocBundle/char_animations/char_an_sad");
		public static readonly MovieClipResource char_an_sad_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_sad_purple");
		public static readonly MovieClipResource char_an_scratching = new MovieClipResource("characters/LocBundle/char_animations/char_an_scratching");
		public static readonly MovieClipResource char_an_scratching_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_scratching_purple");
		/// <summary>
		/// The slip clips are not paired one to one by number: char_an_slip, slip2 and slip3 each
		/// have a _purple twin, but their lists differ in more than the body sprite, as the methods
		/// for them show.
		/// </summary>
		public static readonly MovieClipResource char_an_slip = new MovieClipResource("characters/LocBundle/char_animations/char_an_slip");
		public static readonly MovieClipResource char_an_slip2 = new MovieClipResource("characters/LocBundle/char_animations/char_an_slip2");
		public static readonly MovieClipResource char_an_slip2_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_slip2_purple");
		public static readonly MovieClipResource char_an_slip3 = new MovieClipResource("characters/LocBundle/char_animations/char_an_slip3");
		public static readonly MovieClipResource char_an_slip3_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_slip3_purple");
		public static readonly MovieClipResource char_an_slip_purple = new MovieClipResource("characters/LocBundle/char_animations/char_an_slip_purple");
		/// <summary>
		/// Eye clips with small lists: char_eyes depends only on char_eye, and char_eyes_fly adds
		/// char_pupil.
		/// </summary>
		public static readonly MovieClipResource char_eyes = new MovieClipResource("characters/LocBundle/char_animations/char_eyes");
		public static readonly MovieClipResource char_eyes_fly = new MovieClipResource("characters/LocBundle/char_animations/char_eyes_fly");
		/// <summary>
		/// dream_tip1..5 are movie clips whose lists draw almost entirely on the dream_parts
		/// sprites declared next, and every one of them includes dream_pl.
		/// </summary>
		public static readonly MovieClipResource dream_tip1 = new MovieClipResource("characters/LocBundle/char_animations/dream_tip1");
		public static readonly MovieClipResource dream_tip2 = new MovieClipResource("characters/LocBundle/char_animations/dream_tip2");
		public static readonly MovieClipResource dream_tip3 = new MovieClipResource("characters/LocBundle/char_animations/dream_tip3");
		public static readonly MovieClipResource dream_tip4 = new MovieClipResource("characters/LocBundle/char_animations/dream_tip4");
		public static readonly MovieClipResource dream_tip5 = new MovieClipResource("characters/LocBundle/char_animations/dream_tip5");
		/// <summary>
		/// Sprite parts under characters/LocBundle/dream_parts/. In this class they are named only
		/// by the five dream_tip lists, so a change to one of them affects only those clips'
		/// dependency sets.
		/// </summary>
		public static readonly SpriteResource dream1_char_body = new SpriteResource("characters/LocBundle/dream_parts/dream1_char_body");
		public static readonly SpriteResource dream1_char_ear = new SpriteResource("characters/LocBundle/dream_parts/dream1_char_ear");
		public static readonly SpriteResource dream1_char_eyes = new SpriteResource("characters/LocBundle/dream_parts/dream1_char_eyes");
		public static readonly SpriteResource dream1_char_hand = new SpriteResource("characters/LocBundle/dream_parts/dream1_char_hand");
		public static readonly SpriteResource dream1_el1 = new SpriteResource("characters/LocBundle/dream_parts/dream1_el1");
		public static readonly SpriteResource dream1_el2 = new SpriteResource("characters/LocBundle/dream_parts/dream1_el2");
		public static readonly SpriteResource dream1_lamp = new SpriteResource("characters/LocBundle/dream_parts/dream1_lamp");
		public static readonly SpriteResource dream2_body = new SpriteResource("characters/LocBundle/dream_parts/dream2_body");
		public static readonly SpriteResource dream2_el3 = new SpriteResource("characters/LocBundle/dream_parts/dream2_el3");
		public static readonly SpriteResource dream2_el4 = new SpriteResource("characters/LocBundle/dream_parts/dream2_el4");
		public static readonly SpriteResource dream2_wing1 = new SpriteResource("characters/LocBundle/dream_parts/dream2_wing1");
		public static readonly SpriteResource dream2_wing2 = new SpriteResource("characters/LocBundle/dream_parts/dream2_wing2");
		public static readonly SpriteResource dream4_body = new SpriteResource("characters/LocBundle/dream_parts/dream4_body");
		public static readonly SpriteResource dream4_el1 = new SpriteResource("characters/LocBundle/dream_parts/dream4_el1");
		public static readonly SpriteResource dream4_el2 = new SpriteResource("characters/LocBundle/dream_parts/dream4_el2");
		/// <summary>
		/// dream_2_el2 keeps an underscore after "dream" that the other dream2_ fields do not have.
		/// Its path matches that form, and the dream_tip lists refer to it by this exact name.
		/// </summary>
		public static readonly SpriteResource dream_2_el2 = new SpriteResource("characters/LocBundle/dream_parts/dream_2_el2");
		public static readonly SpriteResource dream_nota = new SpriteResource("characters/LocBundle/dream_parts/dream_nota");
		public static readonly SpriteResource dream_pl = new SpriteResource("characters/LocBundle/dream_parts/dream_pl");
		public static readonly SpriteResource dream_tube = new SpriteResource("characters/LocBundle/dream_parts/dream_tube");
		/// <summary>
		/// Sprites under characters/LocBundle/location/, outside the char_graphics subfolder that
		/// the next block uses.
		/// </summary>
		public static readonly SpriteResource butterfly = new SpriteResource("characters/LocBundle/location/butterfly");
		public static readonly SpriteResource char_floor_shadow = new SpriteResource("characters/LocBundle/location/char_floor_shadow");
		/// <summary>
		/// char_graphics parts are the pieces that the character movie clips list in their depends
		/// arrays. One sprite such as char_horn_left is shared by dozens of lists, so replacing its
		/// path changes every clip that names it.
		/// </summary>
		public static readonly SpriteResource ch_happy_eyes = new SpriteResource("characters/LocBundle/location/char_graphics/ch_happy_eyes");
		public static readonly SpriteResource ch_happy_mouth2 = new SpriteResource("characters/LocBundle/location/char_graphics/ch_happy_mouth2");
		public static readonly SpriteResource char_an_impossible_pull_mouth = new SpriteResource("characters/LocBundle/location/char_graphics/char_an_impossible_pull_mouth");
		/// <summary>
		/// The four body sprites decide which variant a list belongs to. char_body and char_body2
		/// appear in moving clips such as fly, hit and died; char_body_forstatic and
		/// char_body_forstatic2 appear in clips such as breathe, happy and impatient. In each
		/// plain/_purple pair, the purple list takes the "2" form.
		/// </summary>
		public static readonly SpriteResource char_body = new SpriteResource("characters/LocBundle/location/char_graphics/char_body");
		public static readonly SpriteResource char_body2 = new SpriteResource("characters/LocBundle/location/char_graphics/char_body2");
		public static readonly SpriteResource char_body_forstatic = new SpriteResource("characters/LocBundle/location/char_graphics/char_body_forstatic");
		public static readonly SpriteResource char_body_forstatic2 = new SpriteResource("characters/LocBundle/location/char_graphics/char_body_forstatic2");
		/// <summary>
		/// char_body_purple and char_body_purple_for_static are declared here but are not the body
		/// sprites named by the _purple depends lists. Those lists use char_body2 and
		/// char_body_forstatic2.
		/// </summary>
		public static readonly SpriteResource char_body_purple = new SpriteResource("characters/LocBundle/location/char_graphics/char_body_purple");
		public static readonly SpriteResource char_body_purple_for_static = new SpriteResource("characters/LocBundle/location/char_graphics/char_body_purple_for_static");
		public static readonly SpriteResource char_eye = new SpriteResource("characters/LocBundle/location/char_graphics/char_eye");
		public static readonly SpriteResource char_hand = new SpriteResource("characters/LocBundle/location/char_graphics/char_hand");
		public static readonly SpriteResource char_horn_left = new SpriteResource("characters/LocBundle/location/char_graphics/char_horn_left");
		public static readonly SpriteResource char_horn_right = new SpriteResource("characters/LocBundle/location/char_graphics/char_horn_right");
		/// <summary>
		/// The impatient mouth sprites mix two prefixes, char_mouse_ for 1 and 2 and char_mouth_
		/// for 3, 5, 7 and 8. Both depends lists for the impatient clips name all six by these
		/// exact field names.
		/// </summary>
		public static readonly SpriteResource char_mouse_impatient1 = new SpriteResource("characters/LocBundle/location/char_graphics/char_mouse_impatient1");
		public static readonly SpriteResource char_mouse_impatient2 = new SpriteResource("characters/LocBundle/location/char_graphics/char_mouse_impatient2");
		public static readonly SpriteResource char_mouth_impatient3 = new SpriteResource("characters/LocBundle/location/char_graphics/char_mouth_impatient3");
		public static readonly SpriteResource char_mouth_impatient5 = new SpriteResource("characters/LocBundle/location/char_graphics/char_mouth_impatient5");
		public static readonly SpriteResource char_mouth_impatient7 = new SpriteResource("characters/LocBundle/location/char_graphics/char_mouth_impatient7");
		public static readonly SpriteResource char_mouth_impatient8 = new SpriteResource("characters/LocBundle/location/char_graphics/char_mouth_impatient8");
		public static readonly SpriteResource char_mouth_post_hit = new SpriteResource("characters/LocBundle/location/char_graphics/char_mouth_post_hit");
		public static readonly SpriteResource char_pull_mouse = new SpriteResource("characters/LocBundle/location/char_graphics/char_pull_mouse");
		public static readonly SpriteResource char_pupil = new SpriteResource("characters/LocBundle/location/char_graphics/char_pupil");
		public static readonly SpriteResource char_red_mouth_static = new SpriteResource("characters/LocBundle/location/char_graphics/char_red_mouth_static");
		public static readonly SpriteResource char_sad_eye_el1 = new SpriteResource("characters/LocBundle/location/char_graphics/char_sad_eye_el1");
		public static readonly SpriteResource char_sad_eye_el2 = new SpriteResource("characters/LocBundle/location/char_graphics/char_sad_eye_el2");
		public static readonly SpriteResource char_sad_mouth2 = new SpriteResource("characters/LocBundle/location/char_graphics/char_sad_mouth2");
		public static readonly SpriteResource char_sad_mouthe1 = new SpriteResource("characters/LocBundle/location/char_graphics/char_sad_mouthe1");
		public static readonly SpriteResource char_tongue_fly_to_lamp = new SpriteResource("characters/LocBundle/location/char_graphics/char_tongue_fly_to_lamp");
		/// <summary>
		/// The char_with_lamp sprites are listed on their own by the grabslamp and electric_lamp
		/// clips: red with the plain grabslamp, purple with its twin, and electric with
		/// char_an_electric_lamp.
		/// </summary>
		public static readonly SpriteResource char_with_lamp_electric = new SpriteResource("characters/LocBundle/location/char_graphics/char_with_lamp_electric");
		public static readonly SpriteResource char_with_lamp_purple = new SpriteResource("characters/LocBundle/location/char_graphics/char_with_lamp_purple");
		public static readonly SpriteResource char_with_lamp_red = new SpriteResource("characters/LocBundle/location/char_graphics/char_with_lamp_red");
		public static readonly SpriteResource cheeks_shine = new SpriteResource("characters/LocBundle/location/char_graphics/cheeks_shine");
		/// <summary>
		/// Parts for the died clips. Both died lists name eye1_dead1, eye2_dead1, mouth1_dead1 and
		/// dead1_tongue and differ only in char_body against char_body2.
		/// </summary>
		public static readonly SpriteResource dead1_tongue = new SpriteResource("characters/LocBundle/location/char_graphics/dead1_tongue");
		public static readonly SpriteResource electric_body = new SpriteResource("characters/LocBundle/location/char_graphics/electric_body");
		public static readonly SpriteResource electric_elem = new SpriteResource("characters/LocBundle/location/char_graphics/electric_elem");
		public static readonly SpriteResource electric_elem_char_lamp = new SpriteResource("characters/LocBundle/location/char_graphics/electric_elem_char_lamp");
		public static readonly SpriteResource eye1_dead1 = new SpriteResource("characters/LocBundle/location/char_graphics/eye1_dead1");
		public static readonly SpriteResource eye2_dead1 = new SpriteResource("characters/LocBundle/location/char_graphics/eye2_dead1");
		/// <summary>
		/// The eye_wink_slip sprites use mixed suffix styles (_4, _5, _6 with an underscore; 7 and
		/// 8 without). Each field name matches its path, so the depends lists must use the names as
		/// written.
		/// </summary>
		public static readonly SpriteResource eye_wink_slip = new SpriteResource("characters/LocBundle/location/char_graphics/eye_wink_slip");
		public static readonly SpriteResource eye_wink_slip7 = new SpriteResource("characters/LocBundle/location/char_graphics/eye_wink_slip7");
		public static readonly SpriteResource eye_wink_slip8 = new SpriteResource("characters/LocBundle/location/char_graphics/eye_wink_slip8");
		public static readonly SpriteResource eye_wink_slip_4 = new SpriteResource("characters/LocBundle/location/char_graphics/eye_wink_slip_4");
		public static readonly SpriteResource eye_wink_slip_5 = new SpriteResource("characters/LocBundle/location/char_graphics/eye_wink_slip_5");
		public static readonly SpriteResource eye_wink_slip_6 = new SpriteResource("characters/LocBundle/location/char_graphics/eye_wink_slip_6");
		/// <summary>
		/// Four suspicion eye sprites each have a _flip form and a _purple form. The plain
		/// impatient list names the four non-purple ones and the purple impatient list names the
		/// four _purple ones.
		/// </summary>
		public static readonly SpriteResource eye_wink_suspicion = new SpriteResource("characters/LocBundle/location/char_graphics/eye_wink_suspicion");
		public static readonly SpriteResource eye_wink_suspicion2 = new SpriteResource("characters/LocBundle/location/char_graphics/eye_wink_suspicion2");
		public static readonly SpriteResource eye_wink_suspicion2_flip = new SpriteResource("characters/LocBundle/location/char_graphics/eye_wink_suspicion2_flip");
		public static readonly SpriteResource eye_wink_suspicion2_purple = new SpriteResource("characters/LocBundle/location/char_graphics/eye_wink_suspicion2_purple");
		public static readonly SpriteResource eye_wink_suspicion2_purple_flip = new SpriteResource("characters/LocBundle/location/char_graphics/eye_wink_suspicion2_purple_flip");
		public static readonly SpriteResource eye_wink_suspicion_flip = new SpriteResource("characters/LocBundle/location/char_graphics/eye_wink_suspicion_flip");
		public static readonly SpriteResource eye_wink_suspicion_purple = new SpriteResource("characters/LocBundle/location/char_graphics/eye_wink_suspicion_purple");
		public static readonly SpriteResource eye_wink_suspicion_purple_flip = new SpriteResource("characters/LocBundle/location/char_graphics/eye_wink_suspicion_purple_flip");
		/// <summary>
		/// The hit eye pieces come in plain and _purple triples. char_an_hit lists the plain three
		/// and char_an_hit_purple the purple three, while both share hit_mouth, tin_mouth2 and
		/// tin_eyeel4.
		/// </summary>
		public static readonly SpriteResource hit_eyeel1 = new SpriteResource("characters/LocBundle/location/char_graphics/hit_eyeel1");
		public static readonly SpriteResource hit_eyeel1_purple = new SpriteResource("characters/LocBundle/location/char_graphics/hit_eyeel1_purple");
		public static readonly SpriteResource hit_eyeel2 = new SpriteResource("characters/LocBundle/location/char_graphics/hit_eyeel2");
		public static readonly SpriteResource hit_eyeel2_purple = new SpriteResource("characters/LocBundle/location/char_graphics/hit_eyeel2_purple");
		public static readonly SpriteResource hit_eyeel3 = new SpriteResource("characters/LocBundle/location/char_graphics/hit_eyeel3");
		public static readonly SpriteResource hit_eyeel3_purple = new SpriteResource("characters/LocBundle/location/char_graphics/hit_eyeel3_purple");
		/// <summary>
		/// hit_mouth is named by many lists beyond the hit clips, including breathe, happy, push
		/// and scratching, so it is one of the most shared parts.
		/// </summary>
		public static readonly SpriteResource hit_mouth = new SpriteResource("characters/LocBundle/location/char_graphics/hit_mouth");
		public static readonly SpriteResource mouth1_dead1 = new SpriteResource("characters/LocBundle/location/char_graphics/mouth1_dead1");
		public static readonly SpriteResource mouth_big_open = new SpriteResource("characters/LocBundle/location/char_graphics/mouth_big_open");
		public static readonly SpriteResource mouth_fly = new SpriteResource("characters/LocBundle/location/char_graphics/mouth_fly");
		public static readonly SpriteResource mouth_happy = new SpriteResource("characters/LocBundle/location/char_graphics/mouth_happy");
		public static readonly SpriteResource mouthse_fly_on_lamp = new SpriteResource("characters/LocBundle/location/char_graphics/mouthse_fly_on_lamp");
		public static readonly SpriteResource sljuni = new SpriteResource("characters/LocBundle/location/char_graphics/sljuni");
		public static readonly SpriteResource tin_eyeel4 = new SpriteResource("characters/LocBundle/location/char_graphics/tin_eyeel4");
		public static readonly SpriteResource tin_mouth2 = new SpriteResource("characters/LocBundle/location/char_graphics/tin_mouth2");
		public static readonly SpriteResource tongue_el3 = new SpriteResource("characters/LocBundle/location/char_graphics/tongue_el3");
		public static readonly SpriteResource tongue_happy = new SpriteResource("characters/LocBundle/location/char_graphics/tongue_happy");
		public static readonly SpriteResource tooth = new SpriteResource("characters/LocBundle/location/char_graphics/tooth");
		/// <summary>
		/// These two tongue sprites sit directly under characters/LocBundle/location/, not in
		/// char_graphics, even though their names match the character parts.
		/// </summary>
		public static readonly SpriteResource char_tongue_el1 = new SpriteResource("characters/LocBundle/location/char_tongue_el1");
		public static readonly SpriteResource char_tongue_el2 = new SpriteResource("characters/LocBundle/location/char_tongue_el2");
		public static readonly SpriteResource char_wall_shadow = new SpriteResource("characters/LocBundle/location/char_wall_shadow");
		public static readonly SpriteResource cockroach_1 = new SpriteResource("characters/LocBundle/location/cockroach_1");
		public static readonly SpriteResource cockroach_2 = new SpriteResource("characters/LocBundle/location/cockroach_2");
		public static readonly SpriteResource cockroach_mustache = new SpriteResource("characters/LocBundle/location/cockroach_mustache");
		/// <summary>
		/// game_complete is the one movie clip in this folder. Its list mixes in a lamp animation
		/// from CommonBundle along with both static body sprites, forstatic and forstatic2.
		/// </summary>
		public static readonly MovieClipResource game_complete = new MovieClipResource("characters/LocBundle/location/game_complete");
		/// <summary>
		/// Effect parts under effects/LocBundle/effects/effects_parts/. Only some of them are named
		/// by the two effect clips' depends lists below; the rest are plain sprites that callers
		/// load directly.
		/// </summary>
		public static readonly SpriteResource blusk = new SpriteResource("effects/LocBundle/effects/effects_parts/blusk");
		public static readonly SpriteResource flash_element_little = new SpriteResource("effects/LocBundle/effects/effects_parts/flash_element_little");
		public static readonly SpriteResource liggt_glowing = new SpriteResource("effects/LocBundle/effects/effects_parts/liggt_glowing");
		public static readonly SpriteResource light_base = new SpriteResource("effects/LocBundle/effects/effects_parts/light_base");
		public static readonly SpriteResource syayvo = new SpriteResource("effects/LocBundle/effects/effects_parts/syayvo");
		public static readonly SpriteResource telep1 = new SpriteResource("effects/LocBundle/effects/effects_parts/telep1");
		public static readonly SpriteResource telep_el_3 = new SpriteResource("effects/LocBundle/effects/effects_parts/telep_el_3");
		public static readonly SpriteResource telep_s1_el = new SpriteResource("effects/LocBundle/effects/effects_parts/telep_s1_el");
		public static readonly SpriteResource telep_s1_el2 = new SpriteResource("effects/LocBundle/effects/effects_parts/telep_s1_el2");
		public static readonly SpriteResource telep_s1_el2_purple = new SpriteResource("effects/LocBundle/effects/effects_parts/telep_s1_el2_purple");
		/// <summary>
		/// These two sprites sit one folder up, directly under effects/, and no depends list in
		/// this class names them.
		/// </summary>
		public static readonly SpriteResource flash_effect_matching = new SpriteResource("effects/LocBundle/effects/flash_effect_matching");
		public static readonly SpriteResource teleport_front = new SpriteResource("effects/LocBundle/effects/teleport_front");
		/// <summary>
		/// flash_effect_static and teleport_profile_hit are movie clips at the top of
		/// effects/LocBundle/. Their depends lists point back into the effects_parts sprites above.
		/// </summary>
		public static readonly MovieClipResource flash_effect_static = new MovieClipResource("effects/LocBundle/flash_effect_static");
		public static readonly MovieClipResource teleport_profile_hit = new MovieClipResource("effects/LocBundle/teleport_profile_hit");
		/// <summary>
		/// Shared interactive elements under elements/LocBundle/location/, without a location
		/// number. None of the sprites in this block is named by any depends list in this class.
		/// </summary>
		public static readonly SpriteResource base_el_wooden_1 = new SpriteResource("elements/LocBundle/location/base_el_wooden_1");
		public static readonly SpriteResource base_el_wooden_2 = new SpriteResource("elements/LocBundle/location/base_el_wooden_2");
		public static readonly SpriteResource base_wooden_1 = new SpriteResource("elements/LocBundle/location/base_wooden_1");
		public static readonly SpriteResource base_wooden_2 = new SpriteResource("elements/LocBundle/location/base_wooden_2");
		public static readonly SpriteResource base_wooden_3 = new SpriteResource("elements/LocBundle/location/base_wooden_3");
		public static readonly SpriteResource base_wooden_4 = new SpriteResource("elements/LocBundle/location/base_wooden_4");
		/// <summary>
		/// combined_1..5 form a numbered run, each with its own path.
		/// </summary>
		public static readonly SpriteResource combined_1 = new SpriteResource("elements/LocBundle/location/combined_1");
		public static readonly SpriteResource combined_2 = new SpriteResource("elements/LocBundle/location/combined_2");
		public static readonly SpriteResource combined_3 = new SpriteResource("elements/LocBundle/location/combined_3");
		public static readonly SpriteResource combined_4 = new SpriteResource("elements/LocBundle/location/combined_4");
		public static readonly SpriteResource combined_5 = new SpriteResource("elements/LocBundle/location/combined_5");
		public static readonly SpriteResource dust_particle1 = new SpriteResource("elements/LocBundle/location/dust_particle1");
		public static readonly SpriteResource flash_wall_shadow = new SpriteResource("elements/LocBundle/location/flash_wall_shadow");
		/// <summary>
		/// Joint sprites: prismatic and revolute, each with a _motor and a _touch form. location03
		/// later adds two joint_prismatic_carfire sprites under its own folder.
		/// </summary>
		public static readonly SpriteResource joint_prismatic_motor = new SpriteResource("elements/LocBundle/location/joint_prismatic_motor");
		public static readonly SpriteResource joint_prismatic_touch = new SpriteResource("elements/LocBundle/location/joint_prismatic_touch");
		public static readonly SpriteResource joint_revolute_motor = new SpriteResource("elements/LocBundle/location/joint_revolute_motor");
		public static readonly SpriteResource joint_revolute_touch = new SpriteResource("elements/LocBundle/location/joint_revolute_touch");
		/// <summary>
		/// Lamp sprites: lamp, lamp_base, lamp_off and lamp_red, all under the same folder, each
		/// its own resource.
		/// </summary>
		public static readonly SpriteResource lamp = new SpriteResource("elements/LocBundle/location/lamp");
		public static readonly SpriteResource lamp_base = new SpriteResource("elements/LocBundle/location/lamp_base");
		public static readonly SpriteResource lamp_off = new SpriteResource("elements/LocBundle/location/lamp_off");
		public static readonly SpriteResource lamp_red = new SpriteResource("elements/LocBundle/location/lamp_red");
		public static readonly SpriteResource money_particle = new SpriteResource("elements/LocBundle/location/money_particle");
		public static readonly SpriteResource rope_segment = new SpriteResource("elements/LocBundle/location/rope_segment");
		public static readonly SpriteResource saucepan_back = new SpriteResource("elements/LocBundle/location/saucepan_back");
		public static readonly SpriteResource saucepan_front = new SpriteResource("elements/LocBundle/location/saucepan_front");
		public static readonly SpriteResource slider_el_1 = new SpriteResource("elements/LocBundle/location/slider_el_1");
		public static readonly SpriteResource slider_el_2 = new SpriteResource("elements/LocBundle/location/slider_el_2");
		/// <summary>
		/// Sticky element parts come in back and front layers (sticky_1 with sticky_1_front,
		/// sticky_round_back with sticky_round_front), plus a particle and a shadow sprite.
		/// </summary>
		public static readonly SpriteResource sticky_1 = new SpriteResource("elements/LocBundle/location/sticky_1");
		public static readonly SpriteResource sticky_1_front = new SpriteResource("elements/LocBundle/location/sticky_1_front");
		public static readonly SpriteResource sticky_2 = new SpriteResource("elements/LocBundle/location/sticky_2");
		public static readonly SpriteResource sticky_2_front = new SpriteResource("elements/LocBundle/location/sticky_2_front");
		public static readonly SpriteResource sticky_particle = new SpriteResource("elements/LocBundle/location/sticky_particle");
		public static readonly SpriteResource sticky_round_back = new SpriteResource("elements/LocBundle/location/sticky_round_back");
		public static readonly SpriteResource sticky_round_front = new SpriteResource("elements/LocBundle/location/sticky_round_front");
		public static readonly SpriteResource sticky_shadow = new SpriteResource("elements/LocBundle/location/sticky_shadow");
		/// <summary>
		/// thorn_1..4 and the tin run that follows are separate fields; tin has both whole sprites
		/// (tin_1..3) and parts (tin_el_1..4).
		/// </summary>
		public static readonly SpriteResource thorn_1 = new SpriteResource("elements/LocBundle/location/thorn_1");
		public static readonly SpriteResource thorn_2 = new SpriteResource("elements/LocBundle/location/thorn_2");
		public static readonly SpriteResource thorn_3 = new SpriteResource("elements/LocBundle/location/thorn_3");
		public static readonly SpriteResource thorn_4 = new SpriteResource("elements/LocBundle/location/thorn_4");
		public static readonly SpriteResource tin_1 = new SpriteResource("elements/LocBundle/location/tin_1");
		public static readonly SpriteResource tin_2 = new SpriteResource("elements/LocBundle/location/tin_2");
		public static readonly SpriteResource tin_3 = new SpriteResource("elements/LocBundle/location/tin_3");
		public static readonly SpriteResource tin_el_1 = new SpriteResource("elements/LocBundle/location/tin_el_1");
		public static readonly SpriteResource tin_el_2 = new SpriteResource("elements/LocBundle/location/tin_el_2");
		public static readonly SpriteResource tin_el_3 = new SpriteResource("elements/LocBundle/location/tin_el_3");
		public static readonly SpriteResource tin_el_4 = new SpriteResource("elements/LocBundle/location/tin_el_4");

		/// <summary>
		/// location01 element sprites, three box kinds under elements/LocBundle/location01/.
		/// </summary>
		public static readonly SpriteResource box_paint_can = new SpriteResource("elements/LocBundle/location01/box_paint_can");
		public static readonly SpriteResource box_paper = new SpriteResource("elements/LocBundle/location01/box_paper");
		public static readonly SpriteResource box_wood = new SpriteResource("elements/LocBundle/location01/box_wood");

		/// <summary>
		/// location02 element sprites: cabinet run 1..3 plus ceiling and lamp pieces, all under
		/// elements/LocBundle/location02/.
		/// </summary>
		public static readonly SpriteResource kitchen_cabinet1 = new SpriteResource("elements/LocBundle/location02/kitchen_cabinet1");
		public static readonly SpriteResource kitchen_cabinet2 = new SpriteResource("elements/LocBundle/location02/kitchen_cabinet2");
		public static readonly SpriteResource kitchen_cabinet3 = new SpriteResource("elements/LocBundle/location02/kitchen_cabinet3");
		public static readonly SpriteResource kitchen_ceiling = new SpriteResource("elements/LocBundle/location02/kitchen_ceiling");
		public static readonly SpriteResource kitchen_lamp = new SpriteResource("elements/LocBundle/location02/kitchen_lamp");

		/// <summary>
		/// location03 elements. The box_paper run continues from location01's box_paper with 2 and
		/// 3, but under a different folder.
		/// </summary>
		public static readonly SpriteResource box_paper2 = new SpriteResource("elements/LocBundle/location03/box_paper2");
		public static readonly SpriteResource box_paper3 = new SpriteResource("elements/LocBundle/location03/box_paper3");
		public static readonly SpriteResource car_fire_ladder = new SpriteResource("elements/LocBundle/location03/car_fire_ladder");
		/// <summary>
		/// Each car_lamp movie clip is followed by its _el and _of sprites. The static constructor
		/// makes those two sprites the clip's only dependencies, for example car_lamp1 depends on
		/// car_lamp1_el and car_lamp1_of.
		/// </summary>
		public static readonly MovieClipResource car_lamp1 = new MovieClipResource("elements/LocBundle/location03/car_lamp1");
		public static readonly SpriteResource car_lamp1_el = new SpriteResource("elements/LocBundle/location03/car_lamp1_el");
		public static readonly SpriteResource car_lamp1_of = new SpriteResource("elements/LocBundle/location03/car_lamp1_of");
		public static readonly MovieClipResource car_lamp2 = new MovieClipResource("elements/LocBundle/location03/car_lamp2");
		public static readonly SpriteResource car_lamp2_el = new SpriteResource("elements/LocBundle/location03/car_lamp2_el");
		public static readonly SpriteResource car_lamp2_of = new SpriteResource("elements/LocBundle/location03/car_lamp2_of");
		public static readonly MovieClipResource car_lamp3 = new MovieClipResource("elements/LocBundle/location03/car_lamp3");
		public static readonly SpriteResource car_lamp3_el = new SpriteResource("elements/LocBundle/location03/car_lamp3_el");
		public static readonly SpriteResource car_lamp3_of = new SpriteResource("elements/LocBundle/location03/car_lamp3_of");
		public static readonly SpriteResource ceiling_playroom = new SpriteResource("elements/LocBundle/location03/ceiling_playroom");
		public static readonly SpriteResource children_cabinet = new SpriteResource("elements/LocBundle/location03/children_cabinet");
		public static readonly SpriteResource cube_green = new SpriteResource("elements/LocBundle/location03/cube_green");
		public static readonly SpriteResource cube_red = new SpriteResource("elements/LocBundle/location03/cube_red");
		public static readonly SpriteResource cube_yellow = new SpriteResource("elements/LocBundle/location03/cube_yellow");
		/// <summary>
		/// destroyable_platform is a movie clip whose depends list names all ten el sprites that
		/// follow it, el1, el1a, el2, el2a, el2b, el2d, el3, el3a, el3b and el3c.
		/// </summary>
		public static readonly MovieClipResource destroyable_platform = new MovieClipResource("elements/LocBundle/location03/destroyable_platform");
		public static readonly SpriteResource destroyable_platform_el1 = new SpriteResource("elements/LocBundle/location03/destroyable_platform_el1");
		public static readonly SpriteResource destroyable_platform_el1a = new SpriteResource("elements/LocBundle/location03/destroyable_platform_el1a");
		public static readonly SpriteResource destroyable_platform_el2 = new SpriteResource("elements/LocBundle/location03/destroyable_platform_el2");
		public static readonly SpriteResource destroyable_platform_el2a = new SpriteResource("elements/LocBundle/location03/destroyable_platform_el2a");
		public static readonly SpriteResource destroyable_platform_el2b = new SpriteResource("elements/LocBundle/location03/destroyable_platform_el2b");
		public static readonly SpriteResource destroyable_platform_el2d = new SpriteResource("elements/LocBundle/location03/destroyable_platform_el2d");
		public static readonly SpriteResource destroyable_platform_el3 = new SpriteResource("elements/LocBundle/location03/destroyable_platform_el3");
		public static readonly SpriteResource destroyable_platform_el3a = new SpriteResource("elements/LocBundle/location03/destroyable_platform_el3a");
		public static readonly SpriteResource destroyable_platform_el3b = new SpriteResource("elements/LocBundle/location03/destroyable_platform_el3b");
		public static readonly SpriteResource destroyable_platform_el3c = new SpriteResource("elements/LocBundle/location03/destroyable_platform_el3c");
		/// <summary>
		/// Fire car parts and the two carfire joint sprites. No depends list in this class names
		/// them.
		/// </summary>
		public static readonly SpriteResource fire_car_base = new SpriteResource("elements/LocBundle/location03/fire_car_base");
		public static readonly SpriteResource fire_car_wheel = new SpriteResource("elements/LocBundle/location03/fire_car_wheel");
		public static readonly SpriteResource joint_prismatic_carfire1 = new SpriteResource("elements/LocBundle/location03/joint_prismatic_carfire1");
		public static readonly SpriteResource joint_prismatic_carfire2 = new SpriteResource("elements/LocBundle/location03/joint_prismatic_carfire2");

		/// <summary>
		/// location04 movie clips. Field names start with lower-case mc while the path strings keep
		/// the McAlarmLight-style capital, so searching by path needs the capitalised form. Several
		/// of these clips list other clips from this block as dependencies, forming a small graph
		/// resolved through each clip's own depends delegate.
		/// </summary>
		public static readonly MovieClipResource mcAlarmLight = new MovieClipResource("elements/LocBundle/location04/McAlarmLight");
		public static readonly MovieClipResource mcCameraAreaDots = new MovieClipResource("elements/LocBundle/location04/McCameraAreaDots");
		/// <summary>
		/// The laser device comes as separate Safe and Unsafe clips; mcSecurityLaser's list names
		/// both of them.
		/// </summary>
		public static readonly MovieClipResource mcLaserDeviceSafe = new MovieClipResource("elements/LocBundle/location04/McLaserDeviceSafe");
		public static readonly MovieClipResource mcLaserDeviceUnsafe = new MovieClipResource("elements/LocBundle/location04/McLaserDeviceUnsafe");
		public static readonly MovieClipResource mcLaserRouter = new MovieClipResource("elements/LocBundle/location04/McLaserRouter");
		public static readonly MovieClipResource mcLaserRouterArrow = new MovieClipResource("elements/LocBundle/location04/McLaserRouterArrow");
		/// <summary>
		/// mcLaserSensor's list names only the two clips mcLaserSensorSafe and mcLaserSensorUnsafe,
		/// so its sprite parts are reached through those clips' own lists.
		/// </summary>
		public static readonly MovieClipResource mcLaserSensor = new MovieClipResource("elements/LocBundle/location04/McLaserSensor");
		public static readonly MovieClipResource mcLaserSensorCenter = new MovieClipResource("elements/LocBundle/location04/McLaserSensorCenter");
		public static readonly MovieClipResource mcLaserSensorSafe = new MovieClipResource("elements/LocBundle/location04/McLaserSensorSafe");
		public static readonly MovieClipResource mcLaserSensorUnsafe = new MovieClipResource("elements/LocBundle/location04/McLaserSensorUnsafe");
		/// <summary>
		/// The L and R camera clips have identical depends lists, and each names mcCameraAreaDots,
		/// another clip.
		/// </summary>
		public static readonly MovieClipResource mcSecurityCameraL = new MovieClipResource("elements/LocBundle/location04/McSecurityCameraL");
		public static readonly MovieClipResource mcSecurityCameraR = new MovieClipResource("elements/LocBundle/location04/McSecurityCameraR");
		public static readonly MovieClipResource mcSecurityLaser = new MovieClipResource("elements/LocBundle/location04/McSecurityLaser");
		/// <summary>
		/// location04 sprites used as parts by the Mc clips above and by
		/// laser_router_selected_direction_mark.
		/// </summary>
		public static readonly SpriteResource alarm_light = new SpriteResource("elements/LocBundle/location04/alarm_light");
		public static readonly SpriteResource arrow_sensor_green = new SpriteResource("elements/LocBundle/location04/arrow_sensor_green");
		public static readonly SpriteResource arrow_sensor_red = new SpriteResource("elements/LocBundle/location04/arrow_sensor_red");
		public static readonly SpriteResource base_metal_1 = new SpriteResource("elements/LocBundle/location04/base_metal_1");
		public static readonly SpriteResource base_metal_2 = new SpriteResource("elements/LocBundle/location04/base_metal_2");
		public static readonly SpriteResource base_metal_3 = new SpriteResource("elements/LocBundle/location04/base_metal_3");
		public static readonly SpriteResource box_bank1 = new SpriteResource("elements/LocBundle/location04/box_bank1");
		public static readonly SpriteResource box_bank2 = new SpriteResource("elements/LocBundle/location04/box_bank2");
		/// <summary>
		/// camera_area_red lives here, but the green counterpart that the camera lists use comes
		/// from CommonBundle.camera_area_green, so the two states load from different bundles.
		/// </summary>
		public static readonly SpriteResource camera_area_red = new SpriteResource("elements/LocBundle/location04/camera_area_red");
		public static readonly SpriteResource camera_body = new SpriteResource("elements/LocBundle/location04/camera_body");
		public static readonly SpriteResource camera_dots_1 = new SpriteResource("elements/LocBundle/location04/camera_dots_1");
		public static readonly SpriteResource camera_dots_2 = new SpriteResource("elements/LocBundle/location04/camera_dots_2");
		public static readonly SpriteResource camera_leg = new SpriteResource("elements/LocBundle/location04/camera_leg");
		public static readonly SpriteResource gold_brick = new SpriteResource("elements/LocBundle/location04/gold_brick");
		public static readonly SpriteResource laser_mark_red = new SpriteResource("elements/LocBundle/location04/laser_mark_red");
		public static readonly SpriteResource laser_out_animation = new SpriteResource("elements/LocBundle/location04/laser_out_animation");
		public static readonly SpriteResource laser_ray = new SpriteResource("elements/LocBundle/location04/laser_ray");
		/// <summary>
		/// The avaliable_direction_mark spelling is carried into both the field name and the path;
		/// the mcLaserRouter list refers to it by this exact name.
		/// </summary>
		public static readonly SpriteResource laser_router_avaliable_direction_mark = new SpriteResource("elements/LocBundle/location04/laser_router_avaliable_direction_mark");
		public static readonly SpriteResource laser_router_body = new SpriteResource("elements/LocBundle/location04/laser_router_body");
		/// <summary>
		/// A movie clip placed among sprites. It is itself a dependency of mcLaserRouter and has
		/// its own list of two _el sprites.
		/// </summary>
		public static readonly MovieClipResource laser_router_selected_direction_mark = new MovieClipResource("elements/LocBundle/location04/laser_router_selected_direction_mark");
		public static readonly SpriteResource laser_router_selected_direction_mark_el1 = new SpriteResource("elements/LocBundle/location04/laser_router_selected_direction_mark_el1");
		public static readonly SpriteResource laser_router_selected_direction_mark_el2 = new SpriteResource("elements/LocBundle/location04/laser_router_selected_direction_mark_el2");
		public static readonly SpriteResource laser_sensor_el = new SpriteResource("elements/LocBundle/location04/laser_sensor_el");
		public static readonly SpriteResource laser_sensor_fail_light = new SpriteResource("elements/LocBundle/location04/laser_sensor_fail_light");
		/// <summary>
		/// The lazer_ spelling differs from the laser_ fields above, and it is the same in name and
		/// path. These parts are shared by the device and sensor Safe/Unsafe lists.
		/// </summary>
		public static readonly SpriteResource lazer_device_base_1 = new SpriteResource("elements/LocBundle/location04/lazer_device_base_1");
		public static readonly SpriteResource lazer_device_base_2 = new SpriteResource("elements/LocBundle/location04/lazer_device_base_2");
		public static readonly SpriteResource lazer_device_center_light = new SpriteResource("elements/LocBundle/location04/lazer_device_center_light");
		public static readonly SpriteResource lazer_device_gun = new SpriteResource("elements/LocBundle/location04/lazer_device_gun");
		public static readonly SpriteResource lazer_device_round_green_light = new SpriteResource("elements/LocBundle/location04/lazer_device_round_green_light");
		public static readonly SpriteResource lazer_device_round_light = new SpriteResource("elements/LocBundle/location04/lazer_device_round_light");


		/// <summary>
		/// The single font resource, declared with the same path-only construction as the sprites
		/// and clips.
		/// </summary>
		public static readonly FontResource loc_font1 = new FontResource("fonts/LocBundle/loc_font1");
		/// <summary>
		/// Particle sprites under particles/LocBundle/. None of them is named by a depends list
		/// here.
		/// </summary>
		public static readonly SpriteResource ball = new SpriteResource("particles/LocBundle/ball");
		public static readonly SpriteResource part = new SpriteResource("particles/LocBundle/part");
		public static readonly SpriteResource wool = new SpriteResource("particles/LocBundle/wool");
		/// <summary>
		/// Two movie_effect clips: the full one lists four effect sprites and the _low one lists
		/// only the el_w and el_d pair, a subset of the first list.
		/// </summary>
		public static readonly MovieClipResource movie_effect = new MovieClipResource("ui/LocBundle/anim/movie_effect");
		public static readonly MovieClipResource movie_effect_low = new MovieClipResource("ui/LocBundle/anim/movie_effect_low");
		/// <summary>
		/// Sprites under ui/LocBundle/effects/ that make up the movie_effect clips' dependency
		/// lists.
		/// </summary>
		public static readonly SpriteResource movie_effect_black_rect = new SpriteResource("ui/LocBundle/effects/movie_effect_black_rect");
		public static readonly SpriteResource movie_effect_ef1 = new SpriteResource("ui/LocBundle/effects/movie_effect_ef1");
		public static readonly SpriteResource movie_effect_el_d = new SpriteResource("ui/LocBundle/effects/movie_effect_el_d");
		public static readonly SpriteResource movie_effect_el_w = new SpriteResource("ui/LocBundle/effects/movie_effect_el_w");
		/// <summary>
		/// UI sprites under ui/LocBundle/ui/: buttons, icons, panels and tips, interleaved with
		/// three movie clips that receive depends lists.
		/// </summary>
		public static readonly SpriteResource loc_award_jump = new SpriteResource("ui/LocBundle/ui/loc_award_jump");
		public static readonly SpriteResource loc_button_back = new SpriteResource("ui/LocBundle/ui/loc_button_back");
		public static readonly SpriteResource loc_button_walkthrough = new SpriteResource("ui/LocBundle/ui/loc_button_walkthrough");
		/// <summary>
		/// loc_flash_activation's list combines the local loc_flash_off and loc_flash_on sprites
		/// with CommonBundle.flash_on.
		/// </summary>
		public static readonly MovieClipResource loc_flash_activation = new MovieClipResource("ui/LocBundle/ui/loc_flash_activation");
		public static readonly SpriteResource loc_flash_off = new SpriteResource("ui/LocBundle/ui/loc_flash_off");
		public static readonly SpriteResource loc_flash_on = new SpriteResource("ui/LocBundle/ui/loc_flash_on");
		/// <summary>
		/// loc_formula_back depends only on loc_tips_3, declared further down in this block.
		/// </summary>
		public static readonly MovieClipResource loc_formula_back = new MovieClipResource("ui/LocBundle/ui/loc_formula_back");
		public static readonly SpriteResource loc_icon_eject = new SpriteResource("ui/LocBundle/ui/loc_icon_eject");
		public static readonly SpriteResource loc_icon_lock = new SpriteResource("ui/LocBundle/ui/loc_icon_lock");
		public static readonly SpriteResource loc_icon_pause = new SpriteResource("ui/LocBundle/ui/loc_icon_pause");
		public static readonly SpriteResource loc_icon_reset = new SpriteResource("ui/LocBundle/ui/loc_icon_reset");
		public static readonly SpriteResource loc_icon_skip = new SpriteResource("ui/LocBundle/ui/loc_icon_skip");
		public static readonly SpriteResource loc_jumps_panel_back = new SpriteResource("ui/LocBundle/ui/loc_jumps_panel_back");
		/// <summary>
		/// loc_movie_button_tip depends only on CommonBundle.tips_4, although a loc_tips_4 sprite
		/// is declared locally a few lines below.
		/// </summary>
		public static readonly MovieClipResource loc_movie_button_tip = new MovieClipResource("ui/LocBundle/ui/loc_movie_button_tip");
		/// <summary>
		/// The two pixel sprites, opaque and transparent, are separate resources with separate
		/// paths.
		/// </summary>
		public static readonly SpriteResource loc_pixel = new SpriteResource("ui/LocBundle/ui/loc_pixel");
		public static readonly SpriteResource loc_pixel_transparent = new SpriteResource("ui/LocBundle/ui/loc_pixel_transparent");
		public static readonly SpriteResource loc_tips_3 = new SpriteResource("ui/LocBundle/ui/loc_tips_3");
		public static readonly SpriteResource loc_tips_4 = new SpriteResource("ui/LocBundle/ui/loc_tips_4");
		/// <summary>
		/// loc_wing and loc_wing_progress are the last fields; no depends list names them.
		/// </summary>
		public static readonly SpriteResource loc_wing = new SpriteResource("ui/LocBundle/ui/loc_wing");
		public static readonly SpriteResource loc_wing_progress = new SpriteResource("ui/LocBundle/ui/loc_wing_progress");
		/// <summary>
		/// The instance constructor does nothing: every resource is a static field, so an instance
		/// adds no data. Creating one still causes the static constructor to run first if it has
		/// not yet.
		/// </summary>
		public LocBundle ()
		{
		}
		/// <summary>
		/// The static constructor runs once, after all static field initializers above, so each
		/// resource field is already non-null here. It only assigns delegates; no dependency array
		/// is built until something invokes a depends delegate.
		/// </summary>
		static LocBundle ()
		{
			// Each line binds a movie clip's depends to one method group wrapped in
			// Func<object[]>. Invoking depends later calls that method and returns a new array
			// every time, so a caller that edits the returned array does not affect the next call.
			char_an_breathe.depends = new Func<object[]>(_bundle_LocBundle_1); 
			char_an_breathe_purple.depends = new Func<object[]>(_bundle_LocBundle_2); 
			char_an_cough_purple.depends = new Func<object[]>(_bundle_LocBundle_3); 
			char_an_died.depends = new Func<object[]>(_bundle_LocBundle_4); 
			char_an_died_purple.depends = new Func<object[]>(_bundle_LocBundle_5); 
			char_an_electric.depends = new Func<object[]>(_bundle_LocBundle_6); 
			char_an_electric_lamp.depends = new Func<object[]>(_bundle_LocBundle_7); 
			// The fly-related clips map to methods 8 through 15 in declaration order: plain and
			// purple fly, from_lamp, rebound and to_lamp each point at the method whose list uses
			// the matching body and mouth sprites.
			char_an_fly.depends = new Func<object[]>(_bundle_LocBundle_8); 
			char_an_fly_from_lamp.depends = new Func<object[]>(_bundle_LocBundle_9); 
			char_an_fly_from_lamp_purple.depends = new Func<object[]>(_bundle_LocBundle_10); 
			char_an_fly_purple.depends = new Func<object[]>(_bundle_LocBundle_11); 
			char_an_fly_rebound.depends = new Func<object[]>(_bundle_LocBundle_12); 
			char_an_fly_rebound_purple.depends = new Func<object[]>(_bundle_LocBundle_13); 
			char_an_fly_to_lamp.depends = new Func<object[]>(_bundle_LocBundle_14); 
			char_an_fly_to_lamp_purple.depends = new Func<object[]>(_bundle_LocBundle_15); 
			char_an_grabslamp.depends = new Func<object[]>(_bundle_LocBundle_16); 
			char_an_grabslamp_purple.depends = new Func<object[]>(_bundle_LocBundle_17); 
			char_an_happy2.depends = new Func<object[]>(_bundle_LocBundle_18); 
			char_an_happy2_purple.depends = new Func<object[]>(_bundle_LocBundle_19); 
			char_an_happy3.depends = new Func<object[]>(_bundle_LocBundle_20); 
			char_an_happy3_purple.depends = new Func<object[]>(_bundle_LocBundle_21); 
			char_an_hit.depends = new Func<object[]>(_bundle_LocBundle_22); 
			char_an_hit_purple.depends = new Func<object[]>(_bundle_LocBundle_23); 
			char_an_impatient.depends = new Func<object[]>(_bundle_LocBundle_24); 
			char_an_impatient_purple.depends = new Func<object[]>(_bundle_LocBundle_25); 
			char_an_impossible_pull.depends = new Func<object[]>(_bundle_LocBundle_26); 
			char_an_impossible_pull_purple.depends = new Func<object[]>(_bundle_LocBundle_27); 
			char_an_post_hit.depends = new Func<object[]>(_bundle_LocBundle_28); 
			char_an_post_hit_purple.depends = new Func<object[]>(_bundle_LocBundle_29); 
			char_an_pull.depends = new Func<object[]>(_bundle_LocBundle_30); 
			char_an_pull_purple.depends = new Func<object[]>(_bundle_LocBundle_31); 
			char_an_push.depends = new Func<object[]>(_bundle_LocBundle_32); 
			char_an_push_purple.depends = new Func<object[]>(_bundle_LocBundle_33); 
			char_an_sad.depends = new Func<object[]>(_bundle_LocBundle_34); 
			char_an_sad_purple.depends = new Func<object[]>(_bundle_LocBundle_35); 
			char_an_scratching.depends = new Func<object[]>(_bundle_LocBundle_36); 
			char_an_scratching_purple.depends = new Func<object[]>(_bundle_LocBundle_37); 
			char_an_slip.depends = new Func<object[]>(_bundle_LocBundle_38); 
			char_an_slip2.depends = new Func<object[]>(_bundle_LocBundle_39); 
			char_an_slip2_purple.depends = new Func<object[]>(_bundle_LocBundle_40); 
			char_an_slip3.depends = new Func<object[]>(_bundle_LocBundle_41); 
			char_an_slip3_purple.depends = new Func<object[]>(_bundle_LocBundle_42); 
			char_an_slip_purple.depends = new Func<object[]>(_bundle_LocBundle_43); 
			char_eyes.depends = new Func<object[]>(_bundle_LocBundle_44); 
			char_eyes_fly.depends = new Func<object[]>(_bundle_LocBundle_45); 
			// The five dream_tip clips map to methods 46 to 50 in order, one method per tip.
			dream_tip1.depends = new Func<object[]>(_bundle_LocBundle_46); 
			dream_tip2.depends = new Func<object[]>(_bundle_LocBundle_47); 
			dream_tip3.depends = new Func<object[]>(_bundle_LocBundle_48); 
			dream_tip4.depends = new Func<object[]>(_bundle_LocBundle_49); 
			dream_tip5.depends = new Func<object[]>(_bundle_LocBundle_50); 
			// From here the method suffixes jump to 65 and upward. Each assignment still names its
			// own method, so the mapping is fixed by name, not by position in this block.
			game_complete.depends = new Func<object[]>(_bundle_LocBundle_65); 
			flash_effect_static.depends = new Func<object[]>(_bundle_LocBundle_67); 
			teleport_profile_hit.depends = new Func<object[]>(_bundle_LocBundle_68); 
			// The three car lamps each get their own method (69, 70, 71), even though the lists
			// share the same two-entry shape.
			car_lamp1.depends = new Func<object[]>(_bundle_LocBundle_69); 
			car_lamp2.depends = new Func<object[]>(_bundle_LocBundle_70); 
			car_lamp3.depends = new Func<object[]>(_bundle_LocBundle_71); 
			destroyable_platform.depends = new Func<object[]>(_bundle_LocBundle_72); 
			// The location04 clips bind to methods 73 through 85 in the same order as their field
			// declarations.
			mcAlarmLight.depends = new Func<object[]>(_bundle_LocBundle_73); 
			mcCameraAreaDots.depends = new Func<object[]>(_bundle_LocBundle_74); 
			mcLaserDeviceSafe.depends = new Func<object[]>(_bundle_LocBundle_75); 
			mcLaserDeviceUnsafe.depends = new Func<object[]>(_bundle_LocBundle_76); 
			mcLaserRouter.depends = new Func<object[]>(_bundle_LocBundle_77); 
			mcLaserRouterArrow.depends = new Func<object[]>(_bundle_LocBundle_78); 
			mcLaserSensor.depends = new Func<object[]>(_bundle_LocBundle_79); 
			mcLaserSensorCenter.depends = new Func<object[]>(_bundle_LocBundle_80); 
			mcLaserSensorSafe.depends = new Func<object[]>(_bundle_LocBundle_81); 
			mcLaserSensorUnsafe.depends = new Func<object[]>(_bundle_LocBundle_82); 
			mcSecurityCameraL.depends = new Func<object[]>(_bundle_LocBundle_83); 
			mcSecurityCameraR.depends = new Func<object[]>(_bundle_LocBundle_84); 
			mcSecurityLaser.depends = new Func<object[]>(_bundle_LocBundle_85); 
			// The last six assignments cover movie clips declared outside the location04 block:
			// the router mark, the two movie_effect clips and three UI clips.
			laser_router_selected_direction_mark.depends = new Func<object[]>(_bundle_LocBundle_86); 
			movie_effect.depends = new Func<object[]>(_bundle_LocBundle_87); 
			movie_effect_low.depends = new Func<object[]>(_bundle_LocBundle_88); 
			loc_flash_activation.depends = new Func<object[]>(_bundle_LocBundle_89); 
			loc_formula_back.depends = new Func<object[]>(_bundle_LocBundle_90); 
			loc_movie_button_tip.depends = new Func<object[]>(_bundle_LocBundle_91); 
		}
		/// <summary>
		/// Parts list for char_an_breathe: both horns, the static body char_body_forstatic, hand,
		/// eye and hit_mouth. Six entries and no pupil sprite.
		/// </summary>
		static object[] _bundle_LocBundle_1 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic,char_hand,char_eye,hit_mouth
};
		}
		/// <summary>
		/// Same six entries as the breathe list except char_body_forstatic2 instead of
		/// char_body_forstatic; that single body swap is what separates this purple list from its
		/// plain twin.
		/// </summary>
		static object[] _bundle_LocBundle_2 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic2,char_hand,char_eye,hit_mouth
};
		}
		/// <summary>
		/// List for char_an_cough_purple, which has no plain twin here. It uses
		/// char_body_forstatic2 and adds char_pupil, mouth1_dead1 and ch_happy_eyes to the breathe
		/// set, nine entries in all.
		/// </summary>
		static object[] _bundle_LocBundle_3 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic2,char_eye,char_pupil,hit_mouth,mouth1_dead1,char_hand,ch_happy_eyes
};
		}
		/// <summary>
		/// List for char_an_died: the moving body char_body plus the four dead-specific parts (two
		/// dead eyes, mouth1_dead1, dead1_tongue), horns, hand and pupil. Nine entries, and
		/// char_eye is not among them.
		/// </summary>
		static object[] _bundle_LocBundle_4 ()
		{
			return new object[] { char_body,char_horn_left,char_horn_right,eye2_dead1,eye1_dead1,char_hand,char_pupil,mouth1_dead1,dead1_tongue
};
		}
		/// <summary>
		/// Purple twin of the died list. The nine entries match one for one except char_body2 in
		/// place of char_body.
		/// </summary>
		static object[] _bundle_LocBundle_5 ()
		{
			return new object[] { char_body2,char_horn_left,char_horn_right,eye2_dead1,eye1_dead1,char_hand,char_pupil,mouth1_dead1,dead1_tongue
};
		}
		/// <summary>
		/// char_an_electric lists just two sprites, electric_elem and electric_body. None of the
		/// shared horn, hand or eye parts is named.
		/// </summary>
		static object[] _bundle_LocBundle_6 ()
		{
			return new object[] { electric_elem,electric_body
};
		}
		/// <summary>
		/// char_an_electric_lamp lists electric_elem_char_lamp and char_with_lamp_electric, again
		/// with no shared body parts.
		/// </summary>
		static object[] _bundle_LocBundle_7 ()
		{
			return new object[] { electric_elem_char_lamp,char_with_lamp_electric
};
		}
		/// <summary>
		/// Plain fly list: horns, char_body, hand, eye, pupil and mouth_fly, seven entries.
		/// </summary>
		static object[] _bundle_LocBundle_8 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body,char_hand,char_eye,char_pupil,mouth_fly
};
		}
		/// <summary>
		/// fly_from_lamp list: like the plain fly list, but with char_sad_eye_el1 added and
		/// mouthse_fly_on_lamp as the mouth, eight entries.
		/// </summary>
		static object[] _bundle_LocBundle_9 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body,char_eye,char_sad_eye_el1,char_pupil,mouthse_fly_on_lamp,char_hand
};
		}
		/// <summary>
		/// Purple fly_from_lamp list: the eight entries of the plain version with char_body2 and
		/// char_sad_eye_el2 in place of char_body and char_sad_eye_el1.
		/// </summary>
		static object[] _bundle_LocBundle_10 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body2,char_eye,char_sad_eye_el2,char_pupil,mouthse_fly_on_lamp,char_hand
};
		}
		/// <summary>
		/// Purple fly list: the seven plain fly entries with char_body2 instead of char_body.
		/// </summary>
		static object[] _bundle_LocBundle_11 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body2,char_hand,char_eye,char_pupil,mouth_fly
};
		}
		/// <summary>
		/// fly_rebound list swaps mouth_fly for the mouth_happy and tongue_happy pair, eight
		/// entries with char_body.
		/// </summary>
		static object[] _bundle_LocBundle_12 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body,char_hand,char_eye,char_pupil,mouth_happy,tongue_happy
};
		}
		/// <summary>
		/// Purple rebound list, identical to the plain one except char_body2.
		/// </summary>
		static object[] _bundle_LocBundle_13 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body2,char_hand,char_eye,char_pupil,mouth_happy,tongue_happy
};
		}
		/// <summary>
		/// fly_to_lamp list uses mouth_big_open with char_tongue_fly_to_lamp as its mouth parts,
		/// over the moving body char_body.
		/// </summary>
		static object[] _bundle_LocBundle_14 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body,char_hand,char_eye,char_pupil,mouth_big_open,char_tongue_fly_to_lamp
};
		}
		/// <summary>
		/// Purple fly_to_lamp list: the same eight entries with char_body2.
		/// </summary>
		static object[] _bundle_LocBundle_15 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body2,char_hand,char_eye,char_pupil,mouth_big_open,char_tongue_fly_to_lamp
};
		}
		/// <summary>
		/// grabslamp lists the red lamp-holding sprite and cheeks_shine only. The purple twin below
		/// keeps cheeks_shine and swaps the lamp sprite.
		/// </summary>
		static object[] _bundle_LocBundle_16 ()
		{
			return new object[] { char_with_lamp_red,cheeks_shine
};
		}
		/// <summary>
		/// Purple grabslamp list: char_with_lamp_purple plus the shared cheeks_shine.
		/// </summary>
		static object[] _bundle_LocBundle_17 ()
		{
			return new object[] { char_with_lamp_purple,cheeks_shine
};
		}
		/// <summary>
		/// happy2 list: horns, char_body_forstatic, hand, hit_mouth and ch_happy_eyes. It has no
		/// char_eye or pupil, since the happy eyes sprite stands in for them.
		/// </summary>
		static object[] _bundle_LocBundle_18 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic,char_hand,hit_mouth,ch_happy_eyes
};
		}
		/// <summary>
		/// Purple happy2 list: the same six entries with char_body_forstatic2.
		/// </summary>
		static object[] _bundle_LocBundle_19 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic2,char_hand,hit_mouth,ch_happy_eyes
};
		}
		/// <summary>
		/// happy3 list is the longest of the happy ones at ten entries. It names both
		/// char_body_forstatic and char_body, plus eye, pupil, hit_mouth, ch_happy_eyes and
		/// ch_happy_mouth2.
		/// </summary>
		static object[] _bundle_LocBundle_20 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic,char_hand,char_eye,char_pupil,hit_mouth,char_body,ch_happy_eyes,ch_happy_mouth2
};
		}
		/// <summary>
		/// Purple happy3 list mirrors the plain one with both body entries swapped to their "2"
		/// forms, char_body_forstatic2 and char_body2.
		/// </summary>
		static object[] _bundle_LocBundle_21 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic2,char_hand,char_eye,char_pupil,hit_mouth,char_body2,ch_happy_eyes,ch_happy_mouth2
};
		}
		/// <summary>
		/// hit list: the moving body, eye and pupil, the three plain hit_eyeel pieces, hit_mouth,
		/// and the tin_mouth2 and tin_eyeel4 parts. Twelve entries.
		/// </summary>
		static object[] _bundle_LocBundle_22 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body,char_hand,char_eye,char_pupil,hit_eyeel3,hit_eyeel2,hit_eyeel1,hit_mouth,tin_mouth2,tin_eyeel4
};
		}
		/// <summary>
		/// Purple hit list: twelve entries, with char_body2 and the three _purple hit_eyeel pieces;
		/// the tin parts and hit_mouth stay shared with the plain list.
		/// </summary>
		static object[] _bundle_LocBundle_23 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body2,char_hand,char_eye,char_pupil,hit_eyeel3_purple,hit_eyeel2_purple,hit_eyeel1_purple,hit_mouth,tin_mouth2,tin_eyeel4
};
		}
		/// <summary>
		/// impatient list, seventeen entries: the static body set plus four suspicion eye sprites
		/// (two plain, two _flip) and all six impatient mouth sprites under their mixed mouse/mouth
		/// names.
		/// </summary>
		static object[] _bundle_LocBundle_24 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic,char_hand,char_eye,char_pupil,hit_mouth,eye_wink_suspicion,eye_wink_suspicion2,char_mouse_impatient1,char_mouse_impatient2,char_mouth_impatient3,eye_wink_suspicion_flip,eye_wink_suspicion2_flip,char_mouth_impatient5,char_mouth_impatient7,char_mouth_impatient8
};
		}
		/// <summary>
		/// Purple impatient list: same length and mouth set as the plain one, with
		/// char_body_forstatic2 and the four _purple suspicion eye sprites, flipped and unflipped.
		/// </summary>
		static object[] _bundle_LocBundle_25 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic2,char_hand,char_eye,char_pupil,hit_mouth,eye_wink_suspicion_purple,eye_wink_suspicion2_purple,char_mouse_impatient1,char_mouse_impatient2,char_mouth_impatient3,eye_wink_suspicion_purple_flip,eye_wink_suspicion2_purple_flip,char_mouth_impatient5,char_mouth_impatient7,char_mouth_impatient8
};
		}
		/// <summary>
		/// impossible_pull list: the common static set (horns, forstatic body, hand, eye, pupil,
		/// hit_mouth) plus char_an_impossible_pull_mouth, eight entries.
		/// </summary>
		static object[] _bundle_LocBundle_26 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic,char_hand,char_eye,char_pupil,hit_mouth,char_an_impossible_pull_mouth
};
		}
		/// <summary>
		/// Purple impossible_pull list, differing only by char_body_forstatic2.
		/// </summary>
		static object[] _bundle_LocBundle_27 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic2,char_hand,char_eye,char_pupil,hit_mouth,char_an_impossible_pull_mouth
};
		}
		/// <summary>
		/// post_hit list uses the moving body char_body with eye, pupil, hand and
		/// char_mouth_post_hit, seven entries.
		/// </summary>
		static object[] _bundle_LocBundle_28 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body,char_eye,char_pupil,char_hand,char_mouth_post_hit
};
		}
		/// <summary>
		/// Purple post_hit list: the same seven with char_body2.
		/// </summary>
		static object[] _bundle_LocBundle_29 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body2,char_eye,char_pupil,char_hand,char_mouth_post_hit
};
		}
		/// <summary>
		/// pull list: moving body char_body, ch_happy_eyes in place of eye and pupil, plus
		/// char_pull_mouse and tongue_el3.
		/// </summary>
		static object[] _bundle_LocBundle_30 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body,char_hand,ch_happy_eyes,char_pull_mouse,tongue_el3
};
		}
		/// <summary>
		/// Purple pull list: the same seven entries with char_body2.
		/// </summary>
		static object[] _bundle_LocBundle_31 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body2,char_hand,ch_happy_eyes,char_pull_mouse,tongue_el3
};
		}
		/// <summary>
		/// push list holds the same six entries as the happy2 list: horns, char_body_forstatic,
		/// hand, hit_mouth, ch_happy_eyes.
		/// </summary>
		static object[] _bundle_LocBundle_32 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic,char_hand,hit_mouth,ch_happy_eyes
};
		}
		/// <summary>
		/// Purple push list holds the same six entries as the purple happy2 list.
		/// </summary>
		static object[] _bundle_LocBundle_33 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic2,char_hand,hit_mouth,ch_happy_eyes
};
		}
		/// <summary>
		/// sad list, ten entries: static body set plus char_red_mouth_static, the two sad mouth
		/// sprites and char_sad_eye_el1.
		/// </summary>
		static object[] _bundle_LocBundle_34 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic,char_red_mouth_static,char_eye,char_pupil,char_hand,char_sad_mouth2,char_sad_mouthe1,char_sad_eye_el1
};
		}
		/// <summary>
		/// Purple sad list: the same ten with char_body_forstatic2 and char_sad_eye_el2 swapped in.
		/// </summary>
		static object[] _bundle_LocBundle_35 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic2,char_red_mouth_static,char_eye,char_pupil,char_hand,char_sad_mouth2,char_sad_mouthe1,char_sad_eye_el2
};
		}
		/// <summary>
		/// scratching list: eight entries, ending with eye_wink_slip after the static body set and
		/// hit_mouth; the horn sprites are not adjacent in this order.
		/// </summary>
		static object[] _bundle_LocBundle_36 ()
		{
			return new object[] { char_horn_left,char_body_forstatic,char_hand,char_horn_right,char_eye,char_pupil,hit_mouth,eye_wink_slip
};
		}
		/// <summary>
		/// Purple scratching list: seven entries, the static set with char_body_forstatic2 and
		/// hit_mouth, and no eye_wink_slip entry.
		/// </summary>
		static object[] _bundle_LocBundle_37 ()
		{
			return new object[] { char_horn_left,char_body_forstatic2,char_hand,char_horn_right,char_eye,char_pupil,hit_mouth
};
		}
		/// <summary>
		/// slip list, twelve entries: the static body set, char_sad_mouthe1, and five eye_wink_slip
		/// sprites (_4, _5, _6, 7 and the plain one).
		/// </summary>
		static object[] _bundle_LocBundle_38 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic,char_hand,char_eye,char_pupil,eye_wink_slip_4,char_sad_mouthe1,eye_wink_slip_6,eye_wink_slip7,eye_wink_slip_5,eye_wink_slip
};
		}
		/// <summary>
		/// slip2 list: seven entries with char_sad_mouthe1 and the eye_wink_slip_6 and
		/// eye_wink_slip7 sprites. It names neither char_eye nor char_pupil.
		/// </summary>
		static object[] _bundle_LocBundle_39 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic,char_hand,char_sad_mouthe1,eye_wink_slip_6,eye_wink_slip7
};
		}
		/// <summary>
		/// Purple slip2 list: nine entries over char_body_forstatic2 with eye, pupil,
		/// eye_wink_slip8, sljuni and char_sad_mouth2. Its parts differ from the plain slip2 list
		/// beyond the body swap.
		/// </summary>
		static object[] _bundle_LocBundle_40 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic2,char_hand,char_eye,eye_wink_slip8,char_pupil,sljuni,char_sad_mouth2
};
		}
		/// <summary>
		/// slip3 list: eleven entries with char_body_forstatic, char_sad_mouthe1, three
		/// eye_wink_slip sprites (_6, 7, _4), eye, pupil and hit_mouth.
		/// </summary>
		static object[] _bundle_LocBundle_41 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic,char_hand,char_sad_mouthe1,eye_wink_slip_6,eye_wink_slip7,char_eye,eye_wink_slip_4,char_pupil,hit_mouth
};
		}
		/// <summary>
		/// Purple slip3 list: nine entries with char_body_forstatic2, eye_wink_slip8,
		/// char_sad_mouthe1 and hit_mouth.
		/// </summary>
		static object[] _bundle_LocBundle_42 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic2,char_hand,char_eye,eye_wink_slip8,char_pupil,char_sad_mouthe1,hit_mouth
};
		}
		/// <summary>
		/// Purple list for the plain-numbered slip clip: nine entries, close to the purple slip3
		/// list but with char_sad_mouth2 where that one has char_sad_mouthe1.
		/// </summary>
		static object[] _bundle_LocBundle_43 ()
		{
			return new object[] { char_horn_left,char_horn_right,char_body_forstatic2,char_hand,char_eye,eye_wink_slip8,char_pupil,hit_mouth,char_sad_mouth2
};
		}
		/// <summary>
		/// char_eyes depends on a single sprite. The array still has one element, never zero.
		/// </summary>
		static object[] _bundle_LocBundle_44 ()
		{
			return new object[] { char_eye
};
		}
		/// <summary>
		/// char_eyes_fly adds char_pupil to the char_eye entry, two elements.
		/// </summary>
		static object[] _bundle_LocBundle_45 ()
		{
			return new object[] { char_eye,char_pupil
};
		}
		/// <summary>
		/// dream_tip1 list: dream_pl plus the dream1_ character parts (body, eyes, hand, ear),
		/// dream1_lamp and the dream1_el1/el2 pair, eight entries.
		/// </summary>
		static object[] _bundle_LocBundle_46 ()
		{
			return new object[] { dream_pl,dream1_char_body,dream1_char_eyes,dream1_char_hand,dream1_char_ear,dream1_lamp,dream1_el1,dream1_el2
};
		}
		/// <summary>
		/// dream_tip2 list: dream_pl, dream2_body with dream2_el3 and dream2_el4, dream_2_el2 and
		/// dream1_el2, six entries. It reuses a dream1_ part.
		/// </summary>
		static object[] _bundle_LocBundle_47 ()
		{
			return new object[] { dream_pl,dream2_el3,dream2_body,dream_2_el2,dream2_el4,dream1_el2
};
		}
		/// <summary>
		/// dream_tip3 list: six entries overlapping dream_tip2, with dream1_el1 where tip2 has
		/// dream2_el3.
		/// </summary>
		static object[] _bundle_LocBundle_48 ()
		{
			return new object[] { dream_pl,dream2_body,dream2_el4,dream_2_el2,dream1_el2,dream1_el1
};
		}
		/// <summary>
		/// dream_tip4 list, ten entries: dream4_ body and elements plus dream_tube, dream_nota,
		/// dream1_char_hand and shared dream2/dream1 parts.
		/// </summary>
		static object[] _bundle_LocBundle_49 ()
		{
			return new object[] { dream_pl,dream4_el2,dream4_body,dream2_el4,dream_tube,dream1_char_hand,dream_2_el2,dream4_el1,dream_nota,dream1_el2
};
		}
		/// <summary>
		/// dream_tip5 list: dream_pl, dream2_body, both dream2_wing sprites, dream2_el4,
		/// dream_2_el2 and dream1_el2, seven entries.
		/// </summary>
		static object[] _bundle_LocBundle_50 ()
		{
			return new object[] { dream_pl,dream2_wing2,dream2_wing1,dream_2_el2,dream2_body,dream2_el4,dream1_el2
};
		}
		/// <summary>
		/// game_complete list: one CommonBundle lamp animation, then the static character set with
		/// both char_body_forstatic and char_body_forstatic2. Reading CommonBundle here triggers
		/// that type's own initialization if it has not run yet.
		/// </summary>
		static object[] _bundle_LocBundle_65 ()
		{
			return new object[] { CommonBundle.buy_full_version_anim_lamp,char_horn_left,char_horn_right,char_body_forstatic,char_hand,char_eye,char_pupil,hit_mouth,char_body_forstatic2
};
		}
		/// <summary>
		/// flash_effect_static depends on three effects_parts sprites, liggt_glowing, light_base
		/// and flash_element_little.
		/// </summary>
		static object[] _bundle_LocBundle_67 ()
		{
			return new object[] { liggt_glowing,light_base,flash_element_little
};
		}
		/// <summary>
		/// teleport_profile_hit depends on telep_el_3 and both the plain and _purple telep_s1_el2
		/// sprites, so one list covers both colour forms.
		/// </summary>
		static object[] _bundle_LocBundle_68 ()
		{
			return new object[] { telep_el_3,telep_s1_el2,telep_s1_el2_purple
};
		}
		/// <summary>
		/// car_lamp1's two parts, its _el and _of sprites. The lists for car_lamp2 and car_lamp3
		/// follow the same two-entry pattern with their own numbers.
		/// </summary>
		static object[] _bundle_LocBundle_69 ()
		{
			return new object[] { car_lamp1_el,car_lamp1_of
};
		}
		/// <summary>
		/// car_lamp2's _el and _of pair.
		/// </summary>
		static object[] _bundle_LocBundle_70 ()
		{
			return new object[] { car_lamp2_el,car_lamp2_of
};
		}
		/// <summary>
		/// car_lamp3's _el and _of pair.
		/// </summary>
		static object[] _bundle_LocBundle_71 ()
		{
			return new object[] { car_lamp3_el,car_lamp3_of
};
		}
		/// <summary>
		/// destroyable_platform's ten part sprites, listed in a mixed order (el2b first, el3b
		/// last). Nothing in this class reads the order.
		/// </summary>
		static object[] _bundle_LocBundle_72 ()
		{
			return new object[] { destroyable_platform_el2b,destroyable_platform_el3c,destroyable_platform_el2d,destroyable_platform_el3a,destroyable_platform_el3,destroyable_platform_el1a,destroyable_platform_el2,destroyable_platform_el2a,destroyable_platform_el1,destroyable_platform_el3b
};
		}
		/// <summary>
		/// mcAlarmLight depends on the single alarm_light sprite.
		/// </summary>
		static object[] _bundle_LocBundle_73 ()
		{
			return new object[] { alarm_light
};
		}
		/// <summary>
		/// mcCameraAreaDots depends on the two camera_dots sprites. This clip is in turn named by
		/// both camera lists below.
		/// </summary>
		static object[] _bundle_LocBundle_74 ()
		{
			return new object[] { camera_dots_1,camera_dots_2
};
		}
		/// <summary>
		/// mcLaserDeviceSafe: both device bases, the center light and the gun, four entries and no
		/// round light.
		/// </summary>
		static object[] _bundle_LocBundle_75 ()
		{
			return new object[] { lazer_device_base_1,lazer_device_center_light,lazer_device_base_2,lazer_device_gun
};
		}
		/// <summary>
		/// mcLaserDeviceUnsafe: the four Safe entries plus lazer_device_round_light, five entries.
		/// </summary>
		static object[] _bundle_LocBundle_76 ()
		{
			return new object[] { lazer_device_base_1,lazer_device_round_light,lazer_device_center_light,lazer_device_base_2,lazer_device_gun
};
		}
		/// <summary>
		/// mcLaserRouter lists three sprites and two movie clips,
		/// laser_router_selected_direction_mark and mcLaserRouterArrow; those clips carry their own
		/// depends lists (methods 86 and 78).
		/// </summary>
		static object[] _bundle_LocBundle_77 ()
		{
			return new object[] { laser_router_avaliable_direction_mark,laser_router_selected_direction_mark,laser_mark_red,laser_router_body,mcLaserRouterArrow
};
		}
		/// <summary>
		/// mcLaserRouterArrow depends on the red and green arrow sprites.
		/// </summary>
		static object[] _bundle_LocBundle_78 ()
		{
			return new object[] { arrow_sensor_red,arrow_sensor_green
};
		}
		/// <summary>
		/// mcLaserSensor lists only the two sensor clips, whose own lists (methods 81 and 82) name
		/// the sprites.
		/// </summary>
		static object[] _bundle_LocBundle_79 ()
		{
			return new object[] { mcLaserSensorSafe,mcLaserSensorUnsafe
};
		}
		/// <summary>
		/// mcLaserSensorCenter depends on the single laser_sensor_el sprite.
		/// </summary>
		static object[] _bundle_LocBundle_80 ()
		{
			return new object[] { laser_sensor_el
};
		}
		/// <summary>
		/// mcLaserSensorSafe: the device bases and center light plus
		/// lazer_device_round_green_light, four entries.
		/// </summary>
		static object[] _bundle_LocBundle_81 ()
		{
			return new object[] { lazer_device_base_1,lazer_device_round_green_light,lazer_device_base_2,lazer_device_center_light
};
		}
		/// <summary>
		/// mcLaserSensorUnsafe: laser_sensor_fail_light with the device bases, center light and the
		/// round light, five entries.
		/// </summary>
		static object[] _bundle_LocBundle_82 ()
		{
			return new object[] { laser_sensor_fail_light,lazer_device_base_1,lazer_device_round_light,lazer_device_base_2,lazer_device_center_light
};
		}
		/// <summary>
		/// mcSecurityCameraL: leg and body sprites, the green area from CommonBundle, the
		/// mcCameraAreaDots clip and the local red area.
		/// </summary>
		static object[] _bundle_LocBundle_83 ()
		{
			return new object[] { camera_leg,camera_body,CommonBundle.camera_area_green,mcCameraAreaDots,camera_area_red
};
		}
		/// <summary>
		/// mcSecurityCameraR returns the same five entries as the L camera list, so a parts change
		/// for one camera side has to be made in both methods.
		/// </summary>
		static object[] _bundle_LocBundle_84 ()
		{
			return new object[] { camera_leg,camera_body,CommonBundle.camera_area_green,mcCameraAreaDots,camera_area_red
};
		}
		/// <summary>
		/// mcSecurityLaser lists only the Safe and Unsafe device clips; their sprites come in
		/// through those clips' own lists.
		/// </summary>
		static object[] _bundle_LocBundle_85 ()
		{
			return new object[] { mcLaserDeviceSafe,mcLaserDeviceUnsafe
};
		}
		/// <summary>
		/// laser_router_selected_direction_mark depends on its _el1 and _el2 sprites.
		/// </summary>
		static object[] _bundle_LocBundle_86 ()
		{
			return new object[] { laser_router_selected_direction_mark_el1,laser_router_selected_direction_mark_el2
};
		}
		/// <summary>
		/// movie_effect: four ui effect sprites, including the black rect and ef1.
		/// </summary>
		static object[] _bundle_LocBundle_87 ()
		{
			return new object[] { movie_effect_el_w,movie_effect_black_rect,movie_effect_el_d,movie_effect_ef1
};
		}
		/// <summary>
		/// movie_effect_low keeps only el_w and el_d from the full list, two of its four entries.
		/// </summary>
		static object[] _bundle_LocBundle_88 ()
		{
			return new object[] { movie_effect_el_w,movie_effect_el_d
};
		}
		/// <summary>
		/// loc_flash_activation: the local off/on sprites plus CommonBundle.flash_on, so the clip's
		/// dependencies span two bundles.
		/// </summary>
		static object[] _bundle_LocBundle_89 ()
		{
			return new object[] { loc_flash_off,loc_flash_on,CommonBundle.flash_on
};
		}
		/// <summary>
		/// loc_formula_back depends on the single local loc_tips_3 sprite.
		/// </summary>
		static object[] _bundle_LocBundle_90 ()
		{
			return new object[] { loc_tips_3
};
		}
		/// <summary>
		/// loc_movie_button_tip's only dependency comes from CommonBundle, not from this class.
		/// </summary>
		static object[] _bundle_LocBundle_91 ()
		{
			return new object[] { CommonBundle.tips_4
};
		}
	}
}
