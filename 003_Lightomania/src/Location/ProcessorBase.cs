/*
 * Builds physics entities and bodies for location elements from XML shape descriptions. A subclass
 * overrides process for one element type. The helpers turn the element's x, y and r into a
 * PhysicsEntity registered with loc.engine, and look up the element's physics config in
 * appData.physicsItems by id. createBody, createBodyId and createTouchBody take a "shapes" list
 * from that config and hand it to addShape, which adds each polygon, circle, arc or segment as
 * fixtures on a body created in loc.world. loc must be assigned before any helper runs, because
 * the engine and world are read from it.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using RallaTo.Engine.Core;
using RallaTo.Engine.Data;
using Lightomania.Abstracts;
using Lightomania.Location.Elements;
using Lightomania.Location.Shadow;
using Lightomania.Physics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Application = Lightomania.Application;
using System;
using RallaTo.Display;
namespace Lightomania.Location
{
	/// <summary>
	/// Base for per-element processors; the only state it adds is loc.
	/// </summary>
	class ProcessorBase : AppContext
	{

		public ProcessorBase()
		{
		}

		public GameLocation loc { get; set;}


		/// <summary>
		/// Entry point for one element; it is empty here, so a subclass that doesn't override it
		/// ignores its elements.
		/// </summary>
		public virtual void process(ElementType data)
		{
		}

		protected virtual Position createPosition(ElementType data)
		{
			return new Position(data.x, data.y);
		}
	
		protected Rotation createRotation(ElementType data)
		{
			return new Rotation(data.r);
		}
	


		/// <summary>
		/// Position and rotation come from createPosition and createRotation, so an override of
		/// either also changes the entity built here. The entity is added to loc.engine before it
		/// is returned.
		/// </summary>
		protected virtual PhysicsEntity createPhysicsEntity(ElementType data)
		{
			PhysicsEntity entity = new PhysicsEntity();
			entity.position = createPosition(data);
			entity.rotation = createRotation(data);
			entity.elementData = data;
			loc.engine.addComponent(entity);
			return entity;
		}
	
		/// <summary>
		/// The config for data.id must exist and must contain a "shapes" element, since both are
		/// dereferenced without a check. fixtureUserData is attached to every fixture created.
		/// </summary>
		protected virtual PhysicsBody createBody(ElementType data, Material material, object fixtureUserData=null)
		{
			PhysicsBody body = new PhysicsBody(loc.world);
			XElement config = getPhysicsConfigById(data.id);
			IEnumerable<XElement> shapes = config.Element("shapes").Elements();
			addShape(body, shapes, material, fixtureUserData);
			return body;
		}
		
		/// <summary>
		/// Same as createBody, but takes the config id directly instead of using the element's own
		/// id.
		/// </summary>
		protected virtual PhysicsBody createBodyId(string id,   Material material, object fixtureUserData=null)
		{
			PhysicsBody body = new PhysicsBody(loc.world);
			XElement config = getPhysicsConfigById(id);
			IEnumerable<XElement> shapes = config.Element("shapes").Elements();
			addShape(body, shapes, material, fixtureUserData);
			return body;
		}
	
		/// <summary>
		/// Reads shapes from the config's optional "touchBody" child and returns null when that
		/// child is absent. No user data is passed, so touch fixtures get null.
		/// </summary>
		protected virtual PhysicsBody createTouchBody(ElementType data, Material material)
		{
			PhysicsBody body = new PhysicsBody(loc.world);
			XElement config = getPhysicsConfigById(data.id);
			XElement touchBodyCofig = config.Element("touchBody");
			if (touchBodyCofig != null)
			{
				IEnumerable<XElement> shapes = touchBodyCofig.Element("shapes").Elements();
				addShape(body, shapes, material);
				return body;
			}
			else
				return null;
		}
	
		public virtual void addShape(PhysicsBody physicsBody, IEnumerable<XElement> shapes, Material material, object fixtureUserData = null)
		{
			// The shape kind is the element name; any other name matches no case and adds nothing.
			// Float casts on a missing attribute throw, while a missing "type" just becomes null.
			foreach (XElement shape in shapes)
			{
				switch (shape.Name.ToString())
				{
					case "polygon":
						// Vertices keep document order and are used as written, with no offset or
						// rotation.
						List<Vector2> points = shape.Elements("vertex").Select((XElement vertex) => new Vector2((float)vertex.Attribute("x"), (float)vertex.Attribute("y"))).ToList();
						FixtureData data1 = PhysicsFixture.getFixtureData(shape);
						data1.userData = fixtureUserData;
						string type1 = (string)shape.Attribute("type");
						physicsBody.addPolygon (points, material, data1, type1);
						break;
					case "circle":
						float radius = (float)shape.Attribute("radius");
						FixtureData data2 = PhysicsFixture.getFixtureData(shape);
						data2.userData = fixtureUserData;
						string type2 = (string)shape.Attribute("type");
						Vector2 center = new Vector2 ((float)shape.Attribute ("centerX"), (float)shape.Attribute ("centerY"));
						physicsBody.addCircle(center, radius, material, data2, type2);
						break;
					case "arc":
						float radius_arc = (float)shape.Attribute("radius");
						float rotation_arc = (float)shape.Attribute("rotation");
						FixtureData data_arc = PhysicsFixture.getFixtureData(shape);
						data_arc.userData = fixtureUserData;
						string type_arc = (string)shape.Attribute("type");
						Vector2 center_arc = new Vector2((float)shape.Attribute("centerX"), (float)shape.Attribute("centerY"));
						// The first two arguments are fixed constants rather than XML values;
						// addShapeCustom passes the same ones.
						physicsBody.addArc (3.926991f, 10, radius_arc, center_arc, rotation_arc, material, data_arc, type_arc);
						break;
					case "segment":
						float radius_segment = (float)shape.Attribute("radius");
						float rotation_segment = (float)shape.Attribute("rotation");
						FixtureData data_segment = PhysicsFixture.getFixtureData(shape);
						data_segment.userData = fixtureUserData;
						string type_segment = (string)shape.Attribute("type");
						float lenght = (float)shape.Attribute("lenght");
						Vector2 center_segment= new Vector2((float)shape.Attribute("centerX"), (float)shape.Attribute("centerY"));
						// The attribute name is read exactly as "lenght", and the fixed 8 is
						// passed along with it.
						physicsBody.addSegment(center_segment, rotation_segment, radius_segment, lenght, 8, material, data_segment, type_segment);
						break;
				}
			}
		}
	
		/// <summary>
		/// Works like addShape but returns the fixtures created, in shape order; an arc adds every
		/// fixture in its list. dx, dy and fixtureRotation affect only polygon vertices, while
		/// circle, arc and segment centers are used as read.
		/// </summary>
		public virtual List<PhysicsFixture> addShapeCustom(PhysicsBody physicsBody, IEnumerable<XElement> shapes, Material material, float dx = 0, float dy = 0, float fixtureRotation = 0, object fixtureUserData = null)
		{
			List<PhysicsFixture> res = new List<PhysicsFixture>();
			foreach (XElement shape in shapes)
			{
				switch (shape.Name.ToString())
				{
					case "polygon":
						// Local function so that each vertex goes through getBodyLocalCoordinates
						// with this call's offset and rotation.
						Vector2 localCoordinates(XElement vertex) {
							Vector2 point = new Vector2((float)vertex.Attribute("x"), (float)vertex.Attribute("y"));
							point = getBodyLocalCoordinates(physicsBody, point, dx, dy, fixtureRotation);
							return point;
						};
						List<Vector2> points = shape.Elements("vertex").Select(localCoordinates).ToList();
						FixtureData data1 = PhysicsFixture.getFixtureData(shape);
						data1.userData = fixtureUserData;
						string type1 = (string)shape.Attribute("type");
						PhysicsFixture fixture1 = physicsBody.addPolygon(points, material, data1, type1);
						res.Add(fixture1);
						break;
					case "circle":
						float radius = (float)shape.Attribute("radius");
						FixtureData data2 = PhysicsFixture.getFixtureData(shape);
						data2.userData = fixtureUserData;
						string type2 = (string)shape.Attribute("type");
						Vector2 center = new Vector2 ((float)shape.Attribute ("centerX"), (float)shape.Attribute ("centerY"));
						PhysicsFixture fixture2 = physicsBody.addCircle(center, radius, material, data2, type2);
						res.Add(fixture2);
						break;
					case "arc":
						float radius_arc = (float)shape.Attribute("radius");
						float rotation_arc = (float)shape.Attribute("rotation");
						FixtureData data_arc = PhysicsFixture.getFixtureData(shape);
						data_arc.userData = fixtureUserData;
						string type_arc = (string)shape.Attribute("type");
						Vector2 center_arc = new Vector2((float)shape.Attribute("centerX"), (float)shape.Attribute("centerY"));
						List<PhysicsFixture> arcFixtures = physicsBody.addArc(3.926991f, 10, radius_arc, center_arc,  rotation_arc, material, data_arc, type_arc);
						res.AddRange(arcFixtures);
						break;
					case "segment":
						float radius_segment = (float)shape.Attribute("radius");
						float rotation_segment = (float)shape.Attribute("rotation");
						FixtureData data_segment = PhysicsFixture.getFixtureData(shape);
						data_segment.userData = fixtureUserData;
						string type_segment = (string)shape.Attribute("type");
						float lenght = (float)shape.Attribute("lenght");
						Vector2 center_segment= new Vector2((float)shape.Attribute("centerX"), (float)shape.Attribute("centerY"));
						PhysicsFixture fixture_s = physicsBody.addSegment( center_segment,rotation_segment,radius_segment, lenght, 8, material, data_segment, type_segment);
						res.Add(fixture_s);
						break;
				}
			}
			return res;
		}

		/// <summary>
		/// Rotates the point about the origin by fixtureRotation radians, then shifts it by (dx,
		/// dy), then converts the result with body.toLocalPoint. Example: point (1, 0), rotation
		/// π/2, dx 2, dy 0 gives about (2, 1) before the conversion.
		/// </summary>
		public static Vector2 getBodyLocalCoordinates(PhysicsBody body, Vector2 point, float dx = 0, float dy = 0, float fixtureRotation = 0)
		{
			point = new Vector2(point.X * (float)Math.Cos(fixtureRotation) - point.Y * (float)Math.Sin(fixtureRotation) + dx, point.X * (float)Math.Sin(fixtureRotation) + point.Y * (float)Math.Cos(fixtureRotation) + dy);
			point = body.toLocalPoint(point);
			return point;
		}

		/// <summary>
		/// Returns the first physics item whose id attribute equals id, or null when none matches;
		/// any later duplicates are ignored.
		/// </summary>
		protected XElement getPhysicsConfigById(string id)
		{
			XElement[] items = appData.physicsItems.Where((XElement item) => (string)item.Attribute("id") == id).ToArray();
			return items.Length > 0 ? items[0] : null;
		}
	}
}
