/*
 * Builds a rope as a chain: totalNodes small sensor circle bodies are spaced evenly on the line
 * from anchorA to anchorB. They are joined to each other and to the two end bodies by totalNodes +
 * 1 distance joints, plus one rope joint directly between the end bodies. The joints are built in
 * the constructor and added to the engine world on initialize. Setters then tune every chain joint
 * or node at once, and setFixtureData tags the nodes' fixtures so contact listeners can match
 * them.
 */
using RallaTo.Engine.Core;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using System.Collections.Generic;

namespace Lightomania.Physics.Joints
{
    public class PhysicsRopeJoint : Component
    {
        private PhysicsWorld _world;
        private RopeJoint _ropeJoint;
        private DistanceJoint _lastJoint;

        public PhysicsRopeJoint(PhysicsWorld world, PhysicsBody bodyA, PhysicsBody bodyB, Microsoft.Xna.Framework.Vector2 anchorA, Vector2 anchorB, int totalNodes, Material material)
        {
            boxJoints = new List<DistanceJoint>();
            boxNodes = new List<FarseerPhysics.Dynamics.Body>();

            _world = world;

            // Step between neighbours: with anchorA (0,0), anchorB (30,0) and 2 nodes, delta is
            // (10,0). The nodes sit at 10 and 20, and the last joint ends at 30, which is anchorB.
            var delta = (anchorB - anchorA) / (totalNodes + 1);

            DistanceJoint lastJoint = null;

            for (int i = 0; i < totalNodes + 1; i++)
            {
                Vector2 nodeBoxPos = _world.toBoxVector(anchorA + (i + 1) * delta);


                // The last pass creates no node; it joins the last node, or bodyA when totalNodes
                // is 0, to bodyB.
                if (i != totalNodes)
                {
                    PhysicsBody node = PhysicsBodyFactory.CreateCircle(_world, _world.fromBoxUnit(0.1f), _world.fromBoxVector(nodeBoxPos), material);
                    node.boxBody.BodyType = FarseerPhysics.Dynamics.BodyType.Dynamic;
                    // Sensor nodes report contacts but give no collision response.
                    node.boxBody.IsSensor = true;
                    boxNodes.Add(node.boxBody);
                }

                // boxNodes[i] was added just above, so this indexing relies on one node being
                // added per pass, in order.
                var localFirstNode = i != 0 ? boxNodes[i - 1] : bodyA.boxBody;
                var localOtherNode = i != totalNodes ? boxNodes[i] : bodyB.boxBody;

                var LA1 = localFirstNode.GetLocalPoint(_world.toBoxVector(anchorA + i * delta));
                var LA2 = localOtherNode.GetLocalPoint(nodeBoxPos);

                lastJoint = new DistanceJoint(localFirstNode, localOtherNode, LA1, LA2);
                boxJoints.Add(lastJoint);
            }
            _lastJoint = lastJoint;
            // Built from the same two anchors, turned into local points of the end bodies,
            // alongside the chain.
            _ropeJoint = new RopeJoint(bodyA.boxBody, bodyB.boxBody, bodyA.boxBody.GetLocalPoint(_world.toBoxVector(anchorA)), bodyB.boxBody.GetLocalPoint(_world.toBoxVector(anchorB)));
        }

        public List<DistanceJoint> boxJoints
        {
            get;
            set;
        }

        public List<FarseerPhysics.Dynamics.Body> boxNodes
        {
            get;
            set;
        }

        protected override void onInitialize()
        {
            boxJoints.ForEach(joint => 
            {
                _world.boxWorld.AddJoint(joint);
            });

            _world.boxWorld.AddJoint(_ropeJoint); 
        }

        protected override void onDispose()
        {

        }

        public void setFixtureData(string tag, string surfaceType = null)
        {
            foreach(var body in boxNodes)
            {
                foreach(var fixture in body.FixtureList)
                {
                    // A new FixtureData replaces each fixture's data. When surfaceType is null the
                    // current one is kept, which requires each fixture's UserData to already be a
                    // FixtureData.
                    FixtureData fixtureData = new FixtureData
                    {
                        tag = tag,
                        surfaceType = surfaceType != null ? surfaceType : ((FixtureData)fixture.UserData).surfaceType
                    };
                    fixture.UserData = fixtureData;
                }
            }
        }

        public float frequency
        {
            set
            {
                boxJoints.ForEach(joint =>
                {
                    // As in the distance joint class, the frequency is set raw, with no unit
                    // conversion.
                    joint.Frequency = value;
                });
            }
        }

        public float linearDamping
        {
            set
            {
                boxNodes.ForEach(body =>
                {
                    body.LinearDamping = value;
                });
            }
        }

        public RopeJoint ropeJoint { get { return _ropeJoint; } }

        public DistanceJoint lastJoint { get { return _lastJoint; } }
    }
}
