/*
 * Base for controllers hosted inside a CharState, giving them the parent state and its character
 * entity.
 */
using Lightomania.Location.Abstracts;


namespace Lightomania.Location.Elements.Char.States
{

	public class CharStateContext : LocController
	{
		public CharStateContext()
		{
		}


		public CharState charState
		{
			get
			{
				return parent as CharState;
			}
		}

		public CharEntity charEntity
		{
			get
			{
				return (parent as CharState).charEntity;
			}
		}
	}
}
