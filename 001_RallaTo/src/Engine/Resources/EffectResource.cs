namespace RallaTo.Engine.Resources
{
    /// <summary>
    /// A compiled shader (MGFX). No shader can be compiled for this build, so nothing is read:
    /// effects made from it (Lightomania EffectBase) draw as a plain SpriteEffect.
    /// </summary>
    public class EffectResource : ResourceBase
    {
        public EffectResource(string path) : base(path)
        {
        }

        public override void load()
        {
        }

        public override void unload()
        {
        }
    }
}
