/*
 * Reads particle emitter settings from a .pex XML file into internal fields that the particle code
 * reads. The value, vector and color helpers turn a missing element or attribute into zero, so a
 * sparse file still loads. A missing file sets maxParticles and duration to 0 and returns. unload
 * leaves the parsed values in place, and the next load reads the file again.
 */
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using RallaTo.Engine.Particles;

namespace RallaTo.Engine.Resources
{
    /// <summary>
    /// A particle system in the Particle Designer form, &lt;path&gt;.pex under the content root
    /// (&lt;particleEmitterConfig&gt; with &lt;name value/&gt;, &lt;name x y/&gt; and colour
    /// elements), drawn with the texture's first frame. Without the file it emits nothing.
    /// </summary>
    public class ParticleResource : ResourceBase
    {
        /// <summary>
        /// Given at construction; this class neither loads nor unloads it.
        /// </summary>
        public readonly SpriteResource texture;

        internal EmitterType emitterType;
        internal int maxParticles;
        /// <summary>
        /// Seconds of emission; below 0 it emits until stopped.
        /// </summary>
        internal float duration;
        internal float lifespan, lifespanVariance;
        internal float angle, angleVariance;
        internal float speed, speedVariance;
        internal Vector2 sourcePositionVariance, gravity;
        internal float radialAcceleration, radialAccelVariance, tangentialAcceleration, tangentialAccelVariance;
        internal float startSize, startSizeVariance, finishSize, finishSizeVariance;
        internal float rotationStart, rotationStartVariance, rotationEnd, rotationEndVariance;
        internal float maxRadius, maxRadiusVariance, minRadius, rotatePerSecond, rotatePerSecondVariance;
        internal Vector4 startColor, startColorVariance, finishColor, finishColorVariance;

        public ParticleResource(string path, SpriteResource texture) : base(path)
        {
            this.texture = texture;
        }

        public override void load()
        {
            var file = ResourceManager.getFullPath(path + ".pex");
            if (!ResourceHelper.assetExists(file))
            {
                // With no particles and no duration, nothing is emitted. The other fields keep
                // whatever values they held before.
                maxParticles = 0;
                duration = 0;
                return;
            }

            var config = ResourceHelper.readXml(file).Root;
            // Only the value 1 selects RADIAL; any other value, including a missing element (read
            // as 0), selects GRAVITY.
            emitterType = (int)value(config, "emitterType") == 1 ? EmitterType.RADIAL : EmitterType.GRAVITY;
            // The cast truncates, so a value of 100.9 gives 100 particles.
            maxParticles = (int)value(config, "maxParticles");
            duration = value(config, "duration");
            lifespan = value(config, "particleLifeSpan");
            lifespanVariance = value(config, "particleLifespanVariance");
            angle = value(config, "angle");
            angleVariance = value(config, "angleVariance");
            speed = value(config, "speed");
            speedVariance = value(config, "speedVariance");
            sourcePositionVariance = vector(config, "sourcePositionVariance");
            gravity = vector(config, "gravity");
            radialAcceleration = value(config, "radialAcceleration");
            radialAccelVariance = value(config, "radialAccelVariance");
            tangentialAcceleration = value(config, "tangentialAcceleration");
            tangentialAccelVariance = value(config, "tangentialAccelVariance");
            startSize = value(config, "startParticleSize");
            startSizeVariance = value(config, "startParticleSizeVariance");
            finishSize = value(config, "finishParticleSize");
            // XML names are case-sensitive, so the file must spell this element exactly as
            // FinishParticleSizeVariance.
            finishSizeVariance = value(config, "FinishParticleSizeVariance");
            rotationStart = value(config, "rotationStart");
            rotationStartVariance = value(config, "rotationStartVariance");
            rotationEnd = value(config, "rotationEnd");
            rotationEndVariance = value(config, "rotationEndVariance");
            maxRadius = value(config, "maxRadius");
            maxRadiusVariance = value(config, "maxRadiusVariance");
            minRadius = value(config, "minRadius");
            rotatePerSecond = value(config, "rotatePerSecond");
            rotatePerSecondVariance = value(config, "rotatePerSecondVariance");
            startColor = color(config, "startColor");
            startColorVariance = color(config, "startColorVariance");
            finishColor = color(config, "finishColor");
            finishColorVariance = color(config, "finishColorVariance");
        }

        /// <summary>
        /// Parsed values stay in place after unload; the next load overwrites them from the file.
        /// </summary>
        public override void unload()
        {
        }

        private static float value(XElement config, string name)
        {
            var element = config.Element(name);
            // A missing element or value attribute gives 0. A value that is not a number makes the
            // explicit float conversion throw a FormatException.
            return element == null ? 0 : (float?)element.Attribute("value") ?? 0;
        }

        private static Vector2 vector(XElement config, string name)
        {
            var element = config.Element(name);
            // Each missing coordinate defaults to 0 on its own, so an element with only x="5"
            // gives (5, 0).
            return element == null ? Vector2.Zero
                : new Vector2((float?)element.Attribute("x") ?? 0, (float?)element.Attribute("y") ?? 0);
        }

        private static Vector4 color(XElement config, string name)
        {
            var element = config.Element(name);
            // Each channel defaults to 0 separately, so a colour given without an alpha attribute
            // has alpha 0.
            return element == null ? Vector4.Zero
                : new Vector4((float?)element.Attribute("red") ?? 0, (float?)element.Attribute("green") ?? 0,
                    (float?)element.Attribute("blue") ?? 0, (float?)element.Attribute("alpha") ?? 0);
        }
    }
}
