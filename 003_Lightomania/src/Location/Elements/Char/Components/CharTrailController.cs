/*
 * Emits a particle trail for the char on the location's back layer, and pauses emission whenever
 * the char moves less than 5 units between two updates.
 */
namespace Lightomania.Location.Elements.Char.Components
{
    using RallaTo.Engine.Core;
    using Lightomania.Bundles;
    using Lightomania.Location.Abstracts;
    using Lightomania.Location.Components;
    using Microsoft.Xna.Framework;
    using System;

    public class CharTrailController : LocController
    {
        private CharEntity _char;
        private ParticleRenderer _particleRenderer;
        private Vector2 _prevPosition;

        protected override void onInitialize()
        {
            base.isUpdatable = true;
            this._char = (CharEntity) base.parent;
            this._particleRenderer = new ParticleRenderer(LocParticles.char_trail1, LocController.loc.backLayer);
            this._particleRenderer.position = this._char.position;
            base.addComponent(this._particleRenderer);
        }

        protected override void onDispose()
        {
            base.onDispose();
            this._particleRenderer.removeSelf();
        }

        protected override void onUpdate()
        {
            // This is the displacement since the last update. _prevPosition starts as the zero
            // vector, so the first step is measured from the origin. Example: moving from (10,0)
            // to (13,4) gives a length of 5, which is not below 5, so emission continues.
            Vector2 step = this._char.position.vector - this._prevPosition;
            this._prevPosition = this._char.position.vector;
            float distance = step.Length();
            this._particleRenderer.emitter.particleEmittingPaused = distance < 5f;
        }
    }
}
