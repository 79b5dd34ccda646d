/*
 * Lists the intro scene's sprite and clip resources as static fields, each built from a path under
 * intro/IntroBundle. Clip resources set depends to a lambda that returns the resources they use.
 * For example, intro_scene lists bg_scene, which in turn lists the three back01 sprites. Because
 * each dependency array is built only when its lambda is called, an entry may name a field
 * declared further down. An eagerly built array would read that field as null during static
 * initialization.
 */
namespace Lightomania.Bundles
{
	/// <summary>
	/// Holds no instance state. Every member is a static readonly resource handle, and the clip
	/// handles reference only handles of this same class.
	/// </summary>
	public class IntroBundle : RallaTo.Engine.Resources.ContentBundle
	{
		/// <summary>
		/// Sprites take only a path. The back01 sprites sit directly under intro/IntroBundle, while
		/// the scene parts further down sit under intro_parts.
		/// </summary>
		public static readonly RallaTo.Engine.Resources.SpriteResource back01_ceiling = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/back01_ceiling");
		public static readonly RallaTo.Engine.Resources.SpriteResource back01_floor = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/back01_floor");
		public static readonly RallaTo.Engine.Resources.SpriteResource back01_wall = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/back01_wall");
		/// <summary>
		/// All of bg_scene's dependencies are declared above it, but it still uses a lambda like
		/// the entries that point forward.
		/// </summary>
		public static readonly RallaTo.Engine.Resources.MovieClipResource bg_scene = new RallaTo.Engine.Resources.MovieClipResource("intro/IntroBundle/bg_scene") { depends = () => new object[] { back01_wall, back01_floor, back01_ceiling } };
		/// <summary>
		/// box_2 names box_paper_2, which is declared below it. Static initializers run in textual
		/// order, so an array built here directly would hold null; the lambda reads the field only
		/// when it is called.
		/// </summary>
		public static readonly RallaTo.Engine.Resources.MovieClipResource box_2 = new RallaTo.Engine.Resources.MovieClipResource("intro/IntroBundle/box_2") { depends = () => new object[] { box_paper_2 } };
		public static readonly RallaTo.Engine.Resources.MovieClipResource box_blue_2 = new RallaTo.Engine.Resources.MovieClipResource("intro/IntroBundle/box_blue_2") { depends = () => new object[] { box_paper_blue_2 } };
		/// <summary>
		/// The path segment here is Ball with a capital letter, while the field is ball. The string
		/// passed to the resource is the path, not the field name.
		/// </summary>
		public static readonly RallaTo.Engine.Resources.SpriteResource ball = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/Ball");
		public static readonly RallaTo.Engine.Resources.SpriteResource base_wooden_2 = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/base_wooden_2");
		public static readonly RallaTo.Engine.Resources.SpriteResource blob1 = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/blob1");
		public static readonly RallaTo.Engine.Resources.SpriteResource box_paint_can = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/box_paint_can");
		public static readonly RallaTo.Engine.Resources.SpriteResource box_paper = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/box_paper");
		public static readonly RallaTo.Engine.Resources.SpriteResource box_paper_2 = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/box_paper_2");
		public static readonly RallaTo.Engine.Resources.SpriteResource box_paper_blue_2 = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/box_paper_blue_2");
		public static readonly RallaTo.Engine.Resources.SpriteResource box_wood = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/box_wood");
		public static readonly RallaTo.Engine.Resources.SpriteResource guitar = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/guitar");
		public static readonly RallaTo.Engine.Resources.SpriteResource hole_char_pupil = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/hole_char_pupil");
		public static readonly RallaTo.Engine.Resources.SpriteResource hole_char_purple = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/hole_char_purple");
		public static readonly RallaTo.Engine.Resources.SpriteResource hole_char_red = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/hole_char_red");
		public static readonly RallaTo.Engine.Resources.SpriteResource hole_in_wall = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/hole_in_wall");
		public static readonly RallaTo.Engine.Resources.SpriteResource hole_in_wall_base = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/hole_in_wall_base");
		public static readonly RallaTo.Engine.Resources.SpriteResource lamp = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/lamp");
		public static readonly RallaTo.Engine.Resources.SpriteResource lamp_lace1 = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/lamp_lace1");
		public static readonly RallaTo.Engine.Resources.SpriteResource lamp_off = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/lamp_off");
		public static readonly RallaTo.Engine.Resources.SpriteResource mark_box1 = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/mark_box1");
		public static readonly RallaTo.Engine.Resources.SpriteResource mark_box2 = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/mark_box2");
		/// <summary>
		/// night is a clip placed among the parts. It depends on shadow_window and shadow_rect,
		/// both declared further down, so it too relies on the deferred lambda.
		/// </summary>
		public static readonly RallaTo.Engine.Resources.MovieClipResource night = new RallaTo.Engine.Resources.MovieClipResource("intro/IntroBundle/intro_parts/night") { depends = () => new object[] { shadow_window, shadow_rect } };
		public static readonly RallaTo.Engine.Resources.SpriteResource paint_spilled = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/paint_spilled");
		public static readonly RallaTo.Engine.Resources.SpriteResource s_web_01 = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/s_web_01");
		public static readonly RallaTo.Engine.Resources.SpriteResource s_web_02 = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/s_web_02");
		public static readonly RallaTo.Engine.Resources.SpriteResource s_web_03 = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/s_web_03");
		public static readonly RallaTo.Engine.Resources.SpriteResource s_web_04 = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/s_web_04");
		/// <summary>
		/// shadow_rect and shadow_window are read by night's lambda above, not at this point in
		/// initialization.
		/// </summary>
		public static readonly RallaTo.Engine.Resources.SpriteResource shadow_rect = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/shadow_rect");
		public static readonly RallaTo.Engine.Resources.SpriteResource shadow_window = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/shadow_window");
		public static readonly RallaTo.Engine.Resources.SpriteResource ship_in_bottle = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/ship_in_bottle");
		public static readonly RallaTo.Engine.Resources.SpriteResource socket = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/socket");
		public static readonly RallaTo.Engine.Resources.SpriteResource square_shade = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/square_shade");
		public static readonly RallaTo.Engine.Resources.SpriteResource square_shade_2 = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/square_shade_2");
		public static readonly RallaTo.Engine.Resources.SpriteResource suitcase = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/suitcase");
		public static readonly RallaTo.Engine.Resources.SpriteResource tin_1 = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/tin_1");
		public static readonly RallaTo.Engine.Resources.SpriteResource tin_2 = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/tin_2");
		public static readonly RallaTo.Engine.Resources.SpriteResource torn_wallpaper3 = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/torn_wallpaper3");
		public static readonly RallaTo.Engine.Resources.SpriteResource torn_wallpaper4 = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/torn_wallpaper4");
		public static readonly RallaTo.Engine.Resources.SpriteResource ventilation = new RallaTo.Engine.Resources.SpriteResource("intro/IntroBundle/intro_parts/ventilation");
		/// <summary>
		/// intro_scene lists 30 resources: the clip bg_scene and 29 sprites. Their order is not
		/// alphabetical, so check membership rather than position when editing the list.
		/// </summary>
		public static readonly RallaTo.Engine.Resources.MovieClipResource intro_scene = new RallaTo.Engine.Resources.MovieClipResource("intro/IntroBundle/intro_scene") { depends = () => new object[] { bg_scene, torn_wallpaper3, ventilation, torn_wallpaper4, box_paper, blob1, socket, s_web_04, s_web_01, s_web_02, s_web_03, mark_box1, mark_box2, square_shade, base_wooden_2, box_paint_can, paint_spilled, suitcase, box_wood, ship_in_bottle, guitar, tin_2, tin_1, ball, square_shade_2, hole_in_wall_base, hole_char_red, hole_char_purple, hole_char_pupil, hole_in_wall } };
		/// <summary>
		/// Lists the same 30 resources as intro_scene plus eight more, for 38 in total: box_blue_2,
		/// box_paper_blue_2, lamp_lace1, lamp_off, night, box_2, box_paper_2 and lamp. A resource
		/// added to intro_scene must be added here separately.
		/// </summary>
		public static readonly RallaTo.Engine.Resources.MovieClipResource intro_scene_2 = new RallaTo.Engine.Resources.MovieClipResource("intro/IntroBundle/intro_scene_2") { depends = () => new object[] { bg_scene, torn_wallpaper3, ventilation, torn_wallpaper4, box_paper, blob1, socket, s_web_04, s_web_01, s_web_02, s_web_03, mark_box1, mark_box2, square_shade, base_wooden_2, box_paint_can, paint_spilled, suitcase, box_wood, ship_in_bottle, guitar, tin_2, tin_1, ball, box_blue_2, box_paper_blue_2, lamp_lace1, lamp_off, night, square_shade_2, box_2, box_paper_2, lamp, hole_in_wall_base, hole_char_red, hole_char_purple, hole_char_pupil, hole_in_wall } };
		/// <summary>
		/// The three lamp animations all list lamp_lace1 and differ in their lamp sprites. This one
		/// adds lamp.
		/// </summary>
		public static readonly RallaTo.Engine.Resources.MovieClipResource lamp_animation = new RallaTo.Engine.Resources.MovieClipResource("intro/IntroBundle/lamp_animation") { depends = () => new object[] { lamp_lace1, lamp } };
		/// <summary>
		/// Adds lamp_off instead of lamp.
		/// </summary>
		public static readonly RallaTo.Engine.Resources.MovieClipResource lamp_animation_2 = new RallaTo.Engine.Resources.MovieClipResource("intro/IntroBundle/lamp_animation_2") { depends = () => new object[] { lamp_lace1, lamp_off } };
		/// <summary>
		/// Lists both lamp and lamp_off along with lamp_lace1, so it needs every sprite that the
		/// other two lamp animations use.
		/// </summary>
		public static readonly RallaTo.Engine.Resources.MovieClipResource lamp_animation_3 = new RallaTo.Engine.Resources.MovieClipResource("intro/IntroBundle/lamp_animation_3") { depends = () => new object[] { lamp_lace1, lamp, lamp_off } };
	}
}
