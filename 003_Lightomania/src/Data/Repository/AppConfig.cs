/*
 * Turns an XML document into physics world settings through XmlWrapper, passing a fallback value
 * with each float read. Gravity comes from its own nested element, and materials are read into a
 * list by readMaterial and then indexed by name.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Lightomania.Physics;
using Microsoft.Xna.Framework;

namespace Lightomania.Data.Repository {
	/// <summary>
	/// World and character settings read from levels/app-config.xml: one child element per value,
	/// gravity as x and y children, and materials as a list of material elements.
	/// </summary>
	public class AppConfig {
		public Dictionary<string, Material> materials = new Dictionary<string, Material>();
		public Vector2 gravity;
		public float timeStep;
		public float worldScale;
		public float jumpPower;
		public float reboundPower;
		public float angularDamping;
		public float amplitude;
		public float frequency;
		public float decay;

		public AppConfig(XDocument xml) {
			var config = new XmlWrapper(xml);
			var gravityXml = new XmlWrapper(config.xml.Element("gravity"));
			// Each gravity axis is read with a fallback of 0.
			gravity = new Vector2(gravityXml.readFloat("x", 0), gravityXml.readFloat("y", 0));
			timeStep = config.readFloat("timeStep", 1f / 60);
			worldScale = config.readFloat("worldScale", 30);
			jumpPower = config.readFloat("jumpPower", 0);
			reboundPower = config.readFloat("reboundPower", 0);
			angularDamping = config.readFloat("angularDamping", 0);
			amplitude = config.readFloat("amplitude", 0);
			frequency = config.readFloat("frequency", 0);
			decay = config.readFloat("decay", 0);

			var list = new List<Material>();
			config.readCollection("materials", list, readMaterial);
			foreach (var material in list) {
				// Materials that share a name overwrite one another, so the last one listed wins.
				materials[material.name] = material;
			}
		}

		/// <summary>
		/// readCollection calls this once per material element; the Material constructor takes
		/// density, friction, restitution and then the name.
		/// </summary>
		private static Material readMaterial(XElement xml) {
			var m = new XmlWrapper(xml);
			return new Material(m.readFloat("density", 0), m.readFloat("friction", 0),
				m.readFloat("restitution", 0), m.readString("name"));
		}
	}
}
