using System.Collections.Generic;
using RallaTo.Engine.Core;
using Lightomania.Location.Actions;
using Lightomania.Location.Elements;

namespace Lightomania.Location {

	/// <summary>
	/// Holds the location's one level complete action and one level fail action, which their static
	/// execute and cancel methods reuse, plus a shared list of obstacle entities.
	/// </summary>
	public class ActorsPool {

		public readonly LevelCompleteAction levelCompleteAction = new LevelCompleteAction();
		public readonly LevelFailAction levelFailAction = new LevelFailAction();

		public readonly List<PhysicsEntity> obstacles = new List<PhysicsEntity>();

	}

}
