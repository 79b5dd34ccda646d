using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RallaTo.Display
{
	/// <summary>
	/// The stage's sprite batch, begun with the current DrawOptions. Free quads and shapes end it,
	/// draw with a BasicEffect in screen pixels, and begin it again.
	/// </summary>
	public class DrawBatch
	{
		internal readonly SpriteBatch spriteBatch;
		private readonly GraphicsDevice _device;
		private readonly BasicEffect _basicEffect;
		private readonly VertexPositionColorTexture[] _quadVertices = new VertexPositionColorTexture[4];
		private DrawOptions _options;
		private bool _begun;

		public DrawBatch(GraphicsDevice device)
		{
			_device = device;
			spriteBatch = new SpriteBatch(device);
			_basicEffect = new BasicEffect(device) { VertexColorEnabled = true };
		}

		internal void begin(DrawOptions options)
		{
			_options = options;
			if (options != null && options.isShape)
			{
				applyShapeState(false);
				return;
			}
			var blend = options != null && options.blendState != null ? options.blendState : BlendState.NonPremultiplied;
			spriteBatch.Begin(SpriteSortMode.Deferred, blend, SamplerState.LinearClamp, null, RasterizerState.CullNone,
				options != null ? options.effect : null);
			_begun = true;
		}

		internal void end()
		{
			if (_begun)
				spriteBatch.End();
			_begun = false;
		}

		/// <summary>
		/// Switches to other options, ending and beginning the batch when they differ.
		/// </summary>
		internal void setOptions(DrawOptions options)
		{
			if (options == _options)
				return;
			end();
			begin(options);
		}

		private void applyShapeState(bool textured)
		{
			var viewport = _device.Viewport;
			_device.BlendState = BlendState.NonPremultiplied;
			_device.RasterizerState = RasterizerState.CullNone;
			_device.DepthStencilState = DepthStencilState.None;
			_device.SamplerStates[0] = SamplerState.LinearClamp;
			_basicEffect.Projection = Matrix.CreateOrthographicOffCenter(0, viewport.Width, viewport.Height, 0, 0, 1);
			_basicEffect.View = Matrix.Identity;
			_basicEffect.World = Matrix.Identity;
			_basicEffect.TextureEnabled = textured;
			_basicEffect.CurrentTechnique.Passes[0].Apply();
		}

		/// <summary>
		/// Draws a free quad whose corners are in screen pixels.
		/// </summary>
		public void draw(Texture2D texture, ref SpriteQuad quad)
		{
			bool wasBegun = _begun;
			end();
			_basicEffect.Texture = texture;
			applyShapeState(true);
			_quadVertices[0] = quad.leftTop;
			_quadVertices[1] = quad.rightTop;
			_quadVertices[2] = quad.leftBottom;
			_quadVertices[3] = quad.rightBottom;
			_device.DrawUserPrimitives(PrimitiveType.TriangleStrip, _quadVertices, 0, 2);
			if (wasBegun)
				begin(_options);
			else if (_options != null && _options.isShape)
				applyShapeState(false);
		}
	}
}
