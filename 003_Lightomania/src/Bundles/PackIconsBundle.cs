using RallaTo.Engine.Resources;

namespace Lightomania.Bundles
{
	/// <summary>
	/// The paper sheet and the per-pack icon drawn on it (PackData.paperIcon). Persistent, since
	/// both the pack screen and the location screens show them.
	/// </summary>
	public class PackIconsBundle : ContentBundle
	{
		public static readonly SpriteResource paper_pack = new SpriteResource("ui/PackIconsBundle/paper_pack");
		public static readonly SpriteResource paper_icon_pack0 = new SpriteResource("ui/PackIconsBundle/paper_icon_pack0");
		public static readonly SpriteResource paper_icon_pack1 = new SpriteResource("ui/PackIconsBundle/paper_icon_pack1");
		public static readonly SpriteResource paper_icon_pack2 = new SpriteResource("ui/PackIconsBundle/paper_icon_pack2");
		public static readonly SpriteResource paper_icon_pack3 = new SpriteResource("ui/PackIconsBundle/paper_icon_pack3");
		public static readonly SpriteResource paper_icon_pack4 = new SpriteResource("ui/PackIconsBundle/paper_icon_pack4");
	}
}
