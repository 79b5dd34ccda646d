/*
 * Default state for a saucepan: when its body is static, it adds an EntityMover whose second
 * argument is 1000 plus RandomUtil.randomInt(0, 200), so each static saucepan gets its own value.
 */
using RallaTo.Common.Utils;
using FarseerPhysics.Dynamics;
using Lightomania.Location.Abstracts;
using Microsoft.Xna.Framework;
using Lightomania.Location.Components;

namespace Lightomania.Location.Elements.Saucepan
{
    internal class SaucepanDefaultState : PhysicsEntityState
    {
        public SaucepanDefaultState()
        {
        }

        override protected void onInitialize()
        {
            base.onInitialize();
            if (physicsEntity.body.type == BodyType.Static)
            {
                // Only static bodies get a mover; dynamic saucepans are left to the physics world.
                addComponent(new EntityMover(physicsEntity,
                                             1000 + RandomUtil.randomInt(0, 200),
                                             5, 0, true));
            }
        }
    }
}
