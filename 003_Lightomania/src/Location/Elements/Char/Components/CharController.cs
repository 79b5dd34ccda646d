/*
 * Base for character components: charEntity casts the parent, so a subclass must be attached
 * directly to a CharEntity.
 */
using RallaTo.Engine.Core;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Elements.Char.States;

namespace Lightomania.Location.Elements.Char.Components
{
	public class CharController : LocController
	{
		public CharController()
		{
		}
		
		public CharEntity charEntity
		{
			get
			{
				return (CharEntity)parent;
			}
		}
	}
}
