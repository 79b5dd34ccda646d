/*
 * Controllers bound to one actor entity. Setting isActive calls addListeners or removeListeners
 * only when the value actually changes, so assigning the same value again never subscribes twice.
 */
using Lightomania.Location.Abstracts;

namespace Lightomania.Location.Elements
{
	internal class ActorHandler : LocController
	{
		protected ActorEntity entity;
		private bool _isActive = false;

		public ActorHandler(ActorEntity entity)
		{
			this.entity = entity;
		}

		protected virtual void addListeners()
		{
		}

		protected virtual void removeListeners()
		{
		}

		public bool isActive
		{
			get
			{
				return _isActive;
			}

			set
			{
				if (_isActive != value)
				{
					_isActive = value;
					
					if (_isActive)
					{
						addListeners();
					}
					else
					{
						removeListeners();
					}
				}
			}
		}
	}
}
