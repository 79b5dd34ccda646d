using RallaTo.Display;

namespace RallaTo.Engine.Renderers
{
	/// <summary>
	/// Renders a container. A container given to the constructor is put inside the rendered one,
	/// so it keeps its own position and rotation relative to the renderer's.
	/// </summary>
	public class DisplayContainerRenderer : DisplayObjectRenderer
	{
		public DisplayContainerRenderer() : base(new DisplayContainer())
		{
		}

		public DisplayContainerRenderer(DisplayContainer content) : this()
		{
			container.addChild(content);
		}

		public DisplayContainer container
		{
			get { return (DisplayContainer)displayObject; }
		}
	}
}
