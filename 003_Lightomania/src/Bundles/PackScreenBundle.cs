/*
 * Declares the pack select screen's sprites as static fields; each SpriteResource path is the
 * folder ui/PackScreenBundle followed by the field's own name.
 */
using RallaTo.Engine.Resources;

namespace Lightomania.Bundles
{
	/// <summary>
	/// Pack select screen: the lock parts (also named by CommonBundle.lock_front) and one preview
	/// screen per pack (PackData.screen).
	/// </summary>
	public class PackScreenBundle : ContentBundle
	{
		/// <summary>
		/// The lock is held as three separate sprites: two elements and a hole.
		/// </summary>
		public static readonly SpriteResource lock_el1 = new SpriteResource("ui/PackScreenBundle/lock_el1");
		public static readonly SpriteResource lock_el2 = new SpriteResource("ui/PackScreenBundle/lock_el2");
		public static readonly SpriteResource lock_hole = new SpriteResource("ui/PackScreenBundle/lock_hole");
		/// <summary>
		/// One preview per pack, numbered 0 to 4 like PackIconsBundle's paper icons, so both
		/// bundles cover the same five packs.
		/// </summary>
		public static readonly SpriteResource screen_pack0 = new SpriteResource("ui/PackScreenBundle/screen_pack0");
		public static readonly SpriteResource screen_pack1 = new SpriteResource("ui/PackScreenBundle/screen_pack1");
		public static readonly SpriteResource screen_pack2 = new SpriteResource("ui/PackScreenBundle/screen_pack2");
		public static readonly SpriteResource screen_pack3 = new SpriteResource("ui/PackScreenBundle/screen_pack3");
		public static readonly SpriteResource screen_pack4 = new SpriteResource("ui/PackScreenBundle/screen_pack4");
	}
}
