/*
 * Collects decoration elements while a location is parsed, and holds the table that maps
 * decoration ids to sprite resources. process only queues each incoming ElementType in
 * decorations; it does no validation or placement. DecorationBuilder resolves each element's id
 * through the static decorationResources table when it creates sprites. haveDecoration lets a
 * caller check whether an id names a known decoration. Together, this class gathers the data and
 * the builder turns it into sprites.
 */
using System.Collections.Generic;
using RallaTo.Engine.Resources;
using Lightomania.Bundles;

namespace Lightomania.Location.Elements.DecorElemets
{
    class DecorationProcessor:ProcessorBase
    {
        /// <summary>
        /// A static table shared by all instances and read directly by DecorationBuilder. Keys must
        /// match the ids in the level data exactly, since the default string comparison is ordinal
        /// and case-sensitive. A new decoration needs an entry here, or the builder gets a null
        /// resource for it. The collection initializer calls Add, so a duplicate key throws
        /// ArgumentException during type initialization, surfacing as TypeInitializationException
        /// on first use of the class.
        /// </summary>
        public static Dictionary<string, SpriteResource> decorationResources = new Dictionary<string, SpriteResource>
        {
            {"art1", LocBundle.art1},
            {"art2", LocBundle.art2},
            {"art3", LocBundle.art3},
            {"art4", LocBundle.art4},
            {"rope_fragment1", LocBundle.rope_fragment1},
            {"rope_fragment2", LocBundle.rope_fragment2},
            {"rope_fragment3", LocBundle.rope_fragment3},
            {"rope_fragment4", LocBundle.rope_fragment4},
            {"rope_fragment5", LocBundle.rope_fragment5},
            {"crack_box1", LocBundle.crack_box1},
            {"crack_box2", LocBundle.crack_box2},
            {"mousetrap", LocBundle.mousetrap},
            {"s_web_01", LocBundle.s_web_01},
            {"s_web_02", LocBundle.s_web_02},
            {"s_web_03", LocBundle.s_web_03},
            {"s_web_04", LocBundle.s_web_04},
            {"sock", LocBundle.sock},
            {"socket", LocBundle.socket},
            {"torn_wallpaper2", LocBundle.torn_wallpaper2},
            {"torn_wallpaper3", LocBundle.torn_wallpaper3},
            {"torn_wallpaper4", LocBundle.torn_wallpaper4},
            {"torn_wallpaper5", LocBundle.torn_wallpaper5},
            {"ventilation", LocBundle.ventilation},
            {"base_el_wooden_1", LocBundle.base_el_wooden_1},
            {"base_el_wooden_2", LocBundle.base_el_wooden_2},
            {"blob1", LocBundle.blob1},
            {"blob2", LocBundle.blob2},
            {"blob3", LocBundle.blob3},
            {"blob4", LocBundle.blob4},
            {"circular_crack1", LocBundle.circular_crack1},
            {"circular_crack2", LocBundle.circular_crack2},
            {"circular_crack3", LocBundle.circular_crack3},
            {"circular_crack4", LocBundle.circular_crack4},
            {"circular_crack5", LocBundle.circular_crack5},
            {"flashlight", LocBundle.flashlight},
            {"jar_buttons", LocBundle.jar_buttons},
            {"skotch", LocBundle.skotch},
            {"egg1", LocBundle.egg1},
            {"egg2", LocBundle.egg2},
            {"egg3", LocBundle.egg3},
            {"fork", LocBundle.fork},
            {"milk", LocBundle.milk},
            {"milk_puddle", LocBundle.milk_puddle},
            {"plate", LocBundle.plate},
            {"sugar", LocBundle.sugar},
            {"tableware1", LocBundle.tableware1},
            {"tableware2", LocBundle.tableware2},
            {"tableware3", LocBundle.tableware3},
            {"car_toy", LocBundle.car_toy},
            {"pens", LocBundle.pens},
            {"picture1", LocBundle.picture1},
            {"picture2", LocBundle.picture2},
            {"picture3", LocBundle.picture3},
            {"plane", LocBundle.plane},
            {"decor_diamond_big", LocBundle.decor_diamond_big},
            {"decor_coin1", LocBundle.decor_coin1},
            {"decor_diamond_box", LocBundle.decor_diamond_box},
            {"decor_diamond_middle", LocBundle.decor_diamond_middle},
            {"decor_diamonde_little", LocBundle.decor_diamonde_little},
            {"decor_floor_metal_el_1",  LocBundle.decor_floor_metal_el_1},
            {"decor_wall_metal_el_1", LocBundle.decor_wall_metal_el_1},
            {"decor_money_bag1", LocBundle.decor_money_bag1},
            {"decor_money_bag2",  LocBundle.decor_money_bag2},
            {"decor_money1", LocBundle.decor_money1},
            {"decor_money2", LocBundle.decor_money2},
            {"decor_money3", LocBundle.decor_money3},
            {"decor_money4", LocBundle.decor_money4},
            {"decor_money5", LocBundle.decor_money5},
            {"decor_money6", LocBundle.decor_money6},
            {"decor_money7", LocBundle.decor_money7},
            {"decor_wall_box1", LocBundle.decor_wall_box1},
            {"decor_wall_box2", LocBundle.decor_wall_box2},
            {"decor_wall_box3", LocBundle.decor_wall_box3}
        };

        /// <summary>
        /// Appended in the order that process is called; nothing is removed or reordered here.
        /// </summary>
        public List<ElementType> decorations = new List<ElementType>();

        /// <summary>
        /// Returns false both when the id is missing and when it maps to a null resource. For
        /// example, "sock" is true only if LocBundle.sock is not null.
        /// </summary>
        public bool haveDecoration(string id)
        {
            SpriteResource res;
            decorationResources.TryGetValue(id, out res);

            return res != null;
        }

        /// <summary>
        /// Each call appends, so an element processed twice appears twice.
        /// </summary>
        public override void process(ElementType data)
        {
            decorations.Add(data);
        }
    }
}
