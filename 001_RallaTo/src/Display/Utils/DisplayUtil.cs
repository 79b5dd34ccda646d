using RallaTo.Engine.Resources;

namespace RallaTo.Display.Utils
{
	public static class DisplayUtil
	{
		public static IResource getResource(DisplayObject displayObject)
		{
			return displayObject.getResource();
		}

		/// <summary>
		/// Shows resource in displayObject (a Sprite or MovieClip of the matching kind).
		/// </summary>
		public static void setResource(DisplayObject displayObject, IResource resource)
		{
			displayObject.setResource(resource);
		}

		/// <summary>
		/// Starts looping play of every animated object inside container, at any depth.
		/// </summary>
		public static void playAllChildren(DisplayContainer container)
		{
			foreach (var child in container.children)
			{
				var animable = child as IFrameAnimable;
				if (animable != null)
					animable.animation.play();
				var childContainer = child as DisplayContainer;
				if (childContainer != null)
					playAllChildren(childContainer);
			}
		}
	}
}
