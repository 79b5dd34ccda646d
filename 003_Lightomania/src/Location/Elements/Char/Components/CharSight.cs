/*
 * Aiming aid for a character: a trajectory controller and two renderers that share it, attached on
 * initialize, with the controller's smoothed impulse exposed. canJump combines drag distance, free
 * space ahead, the character's state and the game state.
 */
using System;
using Lightomania;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;
using Lightomania.Location.Elements.Char.Renderers;
using Lightomania.Location.Elements.Char.States;
using Lightomania.Physics;
using Lightomania.Utils;
using Microsoft.Xna.Framework;
using RallaTo.Display;
using RallaTo.Common.Utils;
using Lightomania.Bundles;
using RallaTo.Engine.Core;

namespace Lightomania.Location.Elements.Char.Components
{
	public class CharSight : CharStateContext
	{
		private TrajectoryController _controller;
		private TrajectoryRenderer _trajectoryRenderer;
		private CharTouchedRenderer _bodyRenderer;
		
		public CharSight()
		{
			_controller = new TrajectoryController();
			_trajectoryRenderer = new TrajectoryRenderer(_controller);
			_bodyRenderer = new CharTouchedRenderer(_controller);
		}
		
		protected override void onInitialize()
		{
			isUpdatable = true;
			// The pull sound plays only when the sight was not already active for this character.
			if (!charEntity.sightWasActive)
			{
				SoundHelper.playShort(SoundRes.char_pull);
			}
			
			_controller.character = charEntity;
			_controller.otherCharacter = loc.findOtherChar(charEntity);
			addComponent(_controller);
			addComponent(_trajectoryRenderer);
			_trajectoryRenderer.layer = loc.trajectoryLayer;
			addComponent(_bodyRenderer);
			_bodyRenderer.renderPosition = charEntity.body.position;
			_bodyRenderer.layer = loc.frontElementsLayer;
		}
		
		public Vector2 impulse
		{
			get
			{
				return _controller.smoothedImpulse;
			}
		}
		
		public bool canJump
		{
			get
			{
				return _controller.smoothedTouchDistance > 70 && freeAir && goodState && loc.gameState == GameState.ACTIVE;
			}
		}
		
		/// <summary>
		/// Blocks jumping while the character is in its fly state, unless it is also on the floor.
		/// </summary>
		private bool goodState
		{
			get
			{
				return charEntity.state != charEntity.flyState || charEntity.floor.isOnFloor;
			}
		}
		
		protected bool freeAir
		{
			get
			{
				// The ray runs 60 units from the character's centre along the controller's
				// rotation minus PI/2. A rotation of PI/2 aims it along +X.
				double dAngle = _controller.rotation - Math.PI / 2;
				Vector2 beginVec = new Vector2((float)Math.Cos(dAngle), (float)Math.Sin(dAngle));
				beginVec *= 60;
				beginVec += charEntity.position.toVector();
				
				bool result = true;
				loc.world.rayCast(delegate(PhysicsFixture fixture, Vector2 point, Vector2 normal, float friction)
				{
					if(((FixtureData)fixture.boxFixture.UserData).tag == PhysicsTag.STICKY)
						result = false;
					// Returning -1 makes the ray cast skip this fixture and go on, so every
					// fixture on the segment is checked and any STICKY one clears result.
					return -1;
				}, charEntity.position.toVector(), beginVec);
				return result;
			}
		}
	}
}
