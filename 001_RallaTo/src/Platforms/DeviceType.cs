/*
 * Defines named device layouts, each with a base app size, registered by name in a static table.
 * getEntry and getName convert between names and instances. Portrait or landscape is applied once,
 * when each entry is built.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace RallaTo.Platforms
{
    public class DeviceType
    {
		/// <summary>
		/// Declared before the entries so the table exists when their constructors register them.
		/// </summary>
		private static readonly Dictionary<string, DeviceType> _entries = new Dictionary<string, DeviceType>();
		
        public static readonly Func<string, DeviceType> getEntry = name => _entries[name];
        public static readonly Func<DeviceType, string> getName = entry => entry.name;

        public static readonly DeviceType IPAD = new DeviceType("iPad") { appSize = getAppSize(768, 1024) };
        public static readonly DeviceType IPHONE4 = new DeviceType("iPhone4") { appSize = getAppSize(640, 960) };
        public static readonly DeviceType IPHONE5 = new DeviceType("iPhone5") { appSize = getAppSize(640, 1136) };
        public string name;
		public Point appSize;
        public float aspectRatio
		{
			get { return (float)appSize.X / (float)appSize.Y; }
		}


	    public DeviceType(string name) 
	    {
			// Registers the instance under its name; a second type with the same name replaces the
			// first. getEntry throws KeyNotFoundException for an unknown name.
			_entries[this.name = name] = this;
		}
		
		private static Point getAppSize(int width, int height)
		{
			// Landscape swaps the pair, so IPAD becomes 1024x768 with an aspectRatio of about
			// 1.333.
			return DeviceOrientation.isPortrait ? new Point(width, height) : new Point(height, width);
		}
    }
}
