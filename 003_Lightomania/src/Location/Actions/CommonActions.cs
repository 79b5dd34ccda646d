/*
 * Shared static callbacks that remove, detach, hide, show or clear display elements and renderers.
 * The Object-typed ones cast their argument and throw for any other type.
 */
using System;
using RallaTo.Display;
using RallaTo.Engine.Core;
using RallaTo.Engine.Renderers;
using RallaTo.Motion;
using Lightomania.Location.Abstracts;

namespace Lightomania.Location.Actions
{
	class CommonActions : LocContext
	{
		public static readonly Action<Component> removeElement = element => element.removeSelf();
		public static readonly Action<Object> detachDisplayObject = it => ((DisplayObject)it).detachFromContainer();
		public static readonly Action<Object> hideDisplayObject = it => ((DisplayObject)it).visible = false;
		public static readonly Action<Object> showDisplyObject = it => ((DisplayObject)it).visible = true;
		public static readonly Action<Object> hideRenderer = it => ((DisplayObjectRenderer)it).visible = false;
		public static readonly Action<DisplayObjectRenderer> clearRenderer = it => it.displayObject = null;

		public static readonly Action<DisplayObject> fadeOut = target =>
		{
			// Starts the target fully transparent and tweens its alpha up to 1 over duration 300
			// on the location's engine.
			target.alpha = 0;
			TweenUtil.tween(loc.engine, target).duration(300).add(DisplayObject.ALPHA, 1);
		};
	}
}
