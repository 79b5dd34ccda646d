/*
 * Exposes a settable current frame, a frame count and a FrameAnimation.
 */
namespace RallaTo.Display
{
    public interface IFrameAnimable
    {
        int currentFrame { get; set; }

        int totalFrames { get; }

        FrameAnimation animation { get; }
    }
}
