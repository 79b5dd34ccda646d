using System.Xml.Linq;
using FarseerPhysics.Dynamics;
using Lightomania.Location.Elements;

namespace Lightomania.Physics
{
    /// <summary>
    /// Wraps a box fixture; boxFixture is null when a point test hit nothing.
    /// </summary>
    public class PhysicsFixture
    {
        public PhysicsFixture(Fixture boxFixture)
        {
            this.boxFixture = boxFixture;
        }

        public Fixture boxFixture { get; private set; }

        /// <summary>
        /// The entity given as the fixture's user data, else the entity that owns the body.
        /// </summary>
        public PhysicsEntity getPhysicsEntity()
        {
            return ((FixtureData)boxFixture.UserData).userData as PhysicsEntity ?? ((PhysicsBody)boxFixture.Body.UserData).parent as PhysicsEntity;
        }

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
