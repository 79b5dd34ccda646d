/*
 * Draws a rope joint as a curved line by rebuilding a list of points from the joint's segments on
 * every update. The line object made in the constructor is given this same list instance, so
 * clearing and refilling path is what keeps the drawn rope in step with the joint. At performance
 * level 1 or higher the line is shape-based, and otherwise it is texture-based.
 */
using System.Collections.Generic;

using RallaTo.Display;
using RallaTo.Engine.Renderers;
using Lightomania.Display;
using Lightomania.Physics.Joints;
using Microsoft.Xna.Framework;


namespace Lightomania.Location.Elements.Lamp
{
    public class RopeRenderer: DisplayContainerRenderer
    {
        protected readonly PhysicsRopeJoint joint;
        protected readonly Color ropeColor;

        protected DisplayObject lineShape;
        protected List<Vector2> path = new List<Vector2>();

        public RopeRenderer(PhysicsRopeJoint joint, Color ropeColor)
        {
            this.joint = joint;
            this.ropeColor = ropeColor;

            if (app.performanceLevel.level >= 1)
                lineShape = new BeizerLineShape(path, ropeColor, 3, 1, 3);
            else
                lineShape = new BeizerLineTexture(path, ropeColor, 3, 1, 3);
        }

        protected override void onInitialize()
        {
            base.onInitialize();
            container.addChild(lineShape);
        }

        protected override void onUpdate()
        {
            base.onUpdate();

            path.Clear();
            foreach (var item in joint.boxJoints)
            {
                path.Add(item.WorldAnchorA * 30);
            }
            // With n segments the path gets n+1 points: each segment's A anchor, then the B anchor
            // of the last one, all scaled by 30. boxJoints must not be empty here.
            path.Add(joint.boxJoints[joint.boxJoints.Count-1].WorldAnchorB * 30);
        }

        protected Application app
        {
            get {return Application.instance;}
        }
    }
}
