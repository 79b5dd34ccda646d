using System.Xml.Linq;
using FarseerPhysics.Dynamics;

namespace Lightomania.Physics
{
    /// <summary>
    /// Wraps a box fixture; boxFixture is null when a point test hit nothing. getPhysicsEntity is
    /// an extension beside PhysicsEntity.
    /// </summary>
    public class PhysicsFixture
    {
        public PhysicsFixture(Fixture boxFixture)
        {
            this.boxFixture = boxFixture;
        }

        public Fixture boxFixture { get; private set; }

        public bool isSensor { get { return boxFixture.IsSensor; } }

        public string getTag()
        {
            return ((FixtureData)boxFixture.UserData).tag;
        }

        /// <summary>
        /// Reads a shape element's "tag" and "surfaceType" attributes; missing ones stay null.
        /// </summary>
        public static FixtureData getFixtureData(XElement shape)
        {
            return new FixtureData { tag = (string)shape.Attribute("tag"), surfaceType = (string)shape.Attribute("surfaceType") };
        }
    }
}
