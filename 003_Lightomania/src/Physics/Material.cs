/*
 * Holds the physics surface settings for a body (density, friction and restitution) plus an
 * optional name, alongside a set of string names kept as constants.
 */
namespace Lightomania.Physics
{
    public class Material
    {
        public const string FAKE_CHAR = "fakeChar";
        public const string WOOD = "wood";
        public const string CHARACTER = "character";
        public const string METAL = "metal";
        public const string THORN = "thorn";
        public const string TIN = "tin";
        public const string ROPE = "rope";
        public const string LAMP = "lamp";
        public const string CEILING = "ceiling";
        public const string PAPER = "paper";
        public const string CARFIRE = "carfire";


        public string name;
        public float density;
        public float restitution;
        public float friction;

        /// <summary>
        /// Positional arguments go density, friction, restitution, name. All numbers default to 0
        /// and the name to null, so new Material() has zero density, friction and restitution.
        /// </summary>
        public Material(float density = 0, float friction = 0, float restitution = 0, string name = null)
        {
            this.density = density;
            this.friction = friction;
            this.restitution = restitution;
            this.name = name;
        }
    }
}
