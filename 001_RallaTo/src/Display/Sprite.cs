/*
 * Each Sprite shows one frame of a SpriteResource, or stretches the Stage.pixel frame when it has
 * no resource, and keeps its frame index clamped to the resource's frame count. The bounds, the
 * anchor helpers, quad and draw all read the frame property, so they agree on which frame is
 * shown. An optional scroll rectangle crops the frame in frame pixels and moves the cropped part's
 * top left to the origin. Pooled sprites are handed out by getFromPool and are fully reset by
 * onDetached before they go back on a shared static stack.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using RallaTo.Common.Utils;
using RallaTo.Display.Utils;
using RallaTo.Engine.Resources;

namespace RallaTo.Display
{
    [Flags]
    public enum TextureFlip
    {
        NONE = 0x0, 
        HORIZONTAL = 0x1, 
        VERTICAL = 0x2        
    }

    public enum HAlign
    {
        LEFT,
        CENTER,
        RIGHT        
    }

    public enum VAlign
    {
        TOP,
        MIDDLE,
        BOTTOM
    }

    /// <summary>
    /// Shows one frame of a SpriteResource; the frame's anchor sits at the local origin. Without a
    /// resource it is a 1x1 rectangle of its colour (Stage.pixel stretched), sized by its scale. Sprites from getFromPool go back
    /// to the pool when they leave their container.
    /// </summary>
    public class Sprite : DisplayObject, IFrameAnimable
    {
        /// <summary>
        /// This stack is shared by every Sprite; initPool and onDetached push onto it and
        /// getFromPool pops from it.
        /// </summary>
        private static readonly Stack<Sprite> _pool = new Stack<Sprite>();

        private SpriteResource _resource;
        private int _currentFrame;
        private FrameAnimation _animation;
        /// <summary>
        /// Only getFromPool sets this flag, and onDetached reads it to decide whether to recycle
        /// the sprite; sprites built with a constructor keep it false.
        /// </summary>
        private bool _isPooled;
        /// <summary>
        /// Null means no cropping; assigning any value, Rectangle.Empty included, turns cropping
        /// on.
        /// </summary>
        private Rectangle? _scrollRect;
        public bool flipHorizontal;
        public bool flipVertical;
        public bool enabled = true;

        public Sprite()
        {
        }

        public Sprite(SpriteResource resource)
        {
            _resource = resource;
        }

        public Sprite(DisplayContainer parent)
        {
            this.parent = parent;
        }

        public static void initPool(int count)
        {
            // Does nothing when pooling is off; a zero or negative count adds no sprites.
            if (!ObjectPool.globalEnabled)
                return;
            for (int i = 0; i < count; i++)
                _pool.Push(new Sprite());
        }

        public static Sprite getFromPool(SpriteResource resource)
        {
            // Falls back to a new sprite when pooling is off or the stack is empty. The resource
            // is stored directly, skipping the setter's clamp, because a recycled sprite has
            // already been reset to frame 0.
            var sprite = ObjectPool.globalEnabled && _pool.Count > 0 ? _pool.Pop() : new Sprite();
            sprite._isPooled = ObjectPool.globalEnabled;
            sprite._resource = resource;
            return sprite;
        }

        internal override void onDetached()
        {
            if (!_isPooled)
                return;
            // The flag is cleared first, so a second detach of the same sprite cannot push it onto
            // the stack twice.
            _isPooled = false;
            resetDisplayObject();
            _resource = null;
            _currentFrame = 0;
            _scrollRect = null;
            flipHorizontal = false;
            flipVertical = false;
            enabled = true;
            if (_animation != null)
                _animation.stop();
            _animation = null;
            _pool.Push(this);
        }

        public SpriteResource resource
        {
            get { return _resource; }
            set
            {
                _resource = value;
                // Keeps the current frame inside the new resource: frame 5 with a 3-frame resource
                // becomes 2, and a null or frameless resource gives 0.
                _currentFrame = Math.Min(_currentFrame, Math.Max(0, totalFrames - 1));
            }
        }

        public override IResource getResource()
        {
            return _resource;
        }

        public override void setResource(IResource resource)
        {
            // A resource that is not a SpriteResource makes the cast throw InvalidCastException; a
            // null resource passes through.
            this.resource = (SpriteResource)resource;
        }

        public int totalFrames
        {
            // With no resource, the single Stage.pixel frame counts as one frame.
            get { return _resource != null ? _resource.frames.Length : 1; }
        }

        /// <summary>
        /// A frame past either end is clamped to the first or last.
        /// </summary>
        public override int currentFrame
        {
            get { return _currentFrame; }
            set { _currentFrame = MathHelper.Clamp(value, 0, totalFrames - 1); }
        }

        public FrameAnimation animation
        {
            get { return _animation ?? (_animation = new FrameAnimation(this)); }
        }

        public void gotoNextFrame()
        {
            AnimationUtil.gotoNextFrame(this);
        }

        /// <summary>
        /// The part of the frame shown, in frame pixels from its top left; it is shown at the
        /// local origin.
        /// </summary>
        public Rectangle scrollRect
        {
            get { return _scrollRect ?? Rectangle.Empty; }
            set { _scrollRect = value; }
        }

        internal SheetFrame frame
        {
            // Indexes frames directly and depends on the setters having already clamped
            // _currentFrame.
            get { return _resource != null ? _resource.frames[_currentFrame] : Stage.pixel; }
        }

        public override Rectangle internalBounds
        {
            get
            {
                // This is a unit square, so for a sprite with no resource the scale alone sets the
                // drawn size.
                if (_resource == null)
                    return new Rectangle(0, 0, 1, 1);
                var f = frame;
                if (_scrollRect != null)
                {
                    // When cropped, the bounds take the size of the visible part, with its top
                    // left at the origin.
                    var shown = shownRect(f);
                    return new Rectangle(0, 0, shown.Width, shown.Height);
                }
                // When uncropped, the bounds are shifted so the frame's anchor, converted from
                // texels by textureScale, lands on the origin: an anchor of (10, 20) at scale 2
                // gives a left of -20 and a top of -40.
                return new Rectangle((int)Math.Round(-f.textureAnchor.X * f.textureScale), (int)Math.Round(-f.textureAnchor.Y * f.textureScale), f.width, f.height);
            }
        }

        private Rectangle shownRect(SheetFrame f)
        {
            // Clips the scroll rectangle to the frame: a 100x50 frame with a scroll rect of (80,
            // 10, 40, 40) shows (80, 10, 20, 40), and no overlap gives an empty rectangle.
            return Rectangle.Intersect(new Rectangle(0, 0, f.width, f.height), _scrollRect.Value);
        }

        public void setAnchorAtCenter()
        {
            setAnchorRelative(0.5f, 0.5f);
        }

        /// <summary>
        /// Puts the anchor at a fraction of the bounds: (0, 0) top left, (1, 1) bottom right.
        /// </summary>
        public void setAnchorRelative(float x, float y)
        {
            var b = internalBounds;
            // With bounds of (-20, -40, 100, 50), the values 0.5 and 0.5 give an anchor of (30,
            // -15). The anchor is taken from the current bounds, so call this again after changing
            // the resource, the frame or the scroll rect.
            anchor = new Vector2(b.X + b.Width * x, b.Y + b.Height * y);
        }

        /// <summary>
        /// The frame as a free quad in screen pixels (valid while the stage draws).
        /// </summary>
        public SpriteQuad quad
        {
            get
            {
                var result = new SpriteQuad();
                var f = frame;
                // A missing frame or texture yields a default quad.
                if (f == null || f.texture == null)
                    return result;
                var b = internalBounds;
                var m = compositeMatrix;
                float tw = f.texture.Width, th = f.texture.Height;
                var src = f.textureBounds;
                // The UVs are the frame's texel rectangle divided by the texture size: a left edge
                // of 64 on a 256-wide texture gives a u of 0.25.
                result.leftTop = vertex(m, b.Left, b.Top, src.Left / tw, src.Top / th);
                result.rightTop = vertex(m, b.Right, b.Top, src.Right / tw, src.Top / th);
                result.leftBottom = vertex(m, b.Left, b.Bottom, src.Left / tw, src.Bottom / th);
                result.rightBottom = vertex(m, b.Right, b.Bottom, src.Right / tw, src.Bottom / th);
                // The vertices are built white and then recoloured with compositeColor multiplied
                // by this sprite's color.
                var c = ColorUtil.multiply(compositeColor, color);
                result.updateColor(ref c);
                return result;
            }
        }

        private static VertexPositionColorTexture vertex(Matrix m, float x, float y, float u, float v)
        {
            var p = Vector2.Transform(new Vector2(x, y), m);
            return new VertexPositionColorTexture(new Vector3(p, 0f), Color.White, new Vector2(u, v));
        }

        public override void draw()
        {
            var f = frame;
            if (f == null || f.texture == null)
                return;
            float ts = f.textureScale;
            Rectangle src = f.textureBounds;
            var tint = ColorUtil.multiply(compositeColor, color);
            // A sprite with no resource stretches the pixel frame. Dividing scale by the frame's
            // texel size makes the source cover scale.X by scale.Y, and the unit-space anchor is
            // converted to texels for the origin: a 2x2 texel frame at scale (50, 30) is drawn at
            // (25, 15), and an anchor of (0.5, 0.5) becomes an origin of (1, 1).
            if (_resource == null)
            {
                var texels = new Vector2(src.Width, src.Height);
                draw(f.texture, 1f, src, position, rotation, scale / texels, anchor * texels, tint, TextureFlip.NONE);
                return;
            }
            Vector2 origin;
            if (_scrollRect != null)
            {
                var shown = shownRect(f);
                // The shown rect is in frame pixels, so dividing by textureScale gives texels,
                // truncated by the casts: at scale 2, a shown rect of (80, 10, 20, 40) becomes an
                // offset of (40, 5) and a size of (10, 20) inside the frame's source.
                src = new Rectangle(src.X + (int)(shown.X / ts), src.Y + (int)(shown.Y / ts), (int)(shown.Width / ts), (int)(shown.Height / ts));
                // The cropped part's top left sits at the origin, so the frame's own texture
                // anchor is not used here.
                origin = anchor / ts;
            }
            else
            {
                // The texture anchor is already in texels; the sprite's anchor is converted to
                // texels and added to it.
                origin = new Vector2(f.textureAnchor.X, f.textureAnchor.Y) + anchor / ts;
            }
            // A flip mirrors the picture inside its own rectangle, as SpriteBatch does.
            var flip = TextureFlip.NONE;
            if (flipHorizontal)
                flip |= TextureFlip.HORIZONTAL;
            if (flipVertical)
                flip |= TextureFlip.VERTICAL;
            draw(f.texture, ts, src, position, rotation, scale, origin, tint, flip);
        }
    }
}
