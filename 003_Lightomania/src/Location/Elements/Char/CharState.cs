/*
 * Base class for a character's behaviour states. It declares an empty virtual hook for each event
 * CharEventHandler forwards, plus a few more, so a subclass overrides only what it reacts to. Each
 * state owns a renderer controller, started on the breathing animation and attached as a child on
 * initialize. It also owns a CharSight, created with the state and handed out through sight.
 * sightIsActive is a public flag that this class neither sets nor reads.
 */
using Lightomania.Analytics;
using Lightomania.Bundles;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;
using Lightomania.Location.Elements.Char.Components;
using Lightomania.Location.Elements.Char.Renderers;
using Lightomania.Location.Elements.DecorElemets.Butterfly;
using Lightomania.Physics.Collision;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using RallaTo.Engine.Resources;
using RallaTo.Display;
using RallaTo.Engine.Core;

namespace Lightomania.Location.Elements.Char
{
	public class CharState : PhysicsEntityState
	{
		private CharRendererController _rendererController;
		private CharSight _sight;
		
		public bool sightIsActive;
		
		public CharState() : base()
		{
			_rendererController = new CharRendererController(CharAnims.char_an_breathe);
			_sight = new CharSight();
		}
		
		/// <summary>
		/// base.onInitialize runs first, so the inherited setup is complete before the renderer
		/// controller is added as a child.
		/// </summary>
		protected override void onInitialize()
		{
			base.onInitialize();
			addComponent(_rendererController);
		}

		/// <summary>
		/// The cast assumes the state's parent is a CharEntity; under any other parent it throws
		/// InvalidCastException.
		/// </summary>
		public CharEntity charEntity
		{
			get
			{
				return (CharEntity)parent;
			}
		}
		
		internal virtual void onContactSticky(PhysicsContact contact)
		{
			
		}
		
		internal virtual void onSeparateSticky(PhysicsContact contact)
		{
			
		}
		
		internal virtual void onContactLamp(PhysicsContact contact)
		{
			
		}
		
		internal virtual void onContactFlash(PhysicsContact contact)
		{
			
		}
		
		internal virtual void onContactSaucepan(PhysicsContact contact)
		{
			
		}
		
		internal virtual void onContactThorn(PhysicsContact contact)
		{
			
		}
		
		internal virtual void onContactCommon(PhysicsContact contact)
		{
			
		}
		
		internal virtual void onContactChar(PhysicsContact contact)
		{
			
		}
		
		internal virtual void onOtherContactFlash(PhysicsContact contact)
		{
			
		}
		
		internal virtual void onChangeGameState()
		{
			
		}
		
		internal virtual void onLeaveScreen()
		{
			
		}
		
		internal virtual void onBodyStartSleeping()
		{
			
		}
		
		internal virtual void onDelayActivity()
		{
			
		}
		
		internal virtual void onActivityHappened()
		{
			
		}

		internal virtual void onCharShoot(CharEntity charEntity)
		{
			
		}
		
		internal virtual void onSightActivateEvent(bool isActive)
		{
			
		}
		
		/// <summary>
		/// CharEventHandler has no handler that calls this hook or onRendererChange.
		/// </summary>
		internal virtual void onButterFlyBite(ButterflyEntity butterfly)
		{
			
		}
		
		internal virtual void onRendererChange()
		{
			
		}
		
		internal virtual void onTouchBegin(TouchLocation touch)
		{
			
		}
		
		internal virtual void onTouchEnd(TouchLocation touch)
		{
			
		}
		
		internal virtual void onTouchOnCharBegin()
		{
			
		}
		
		internal virtual void onTouchOnCharEnd()
		{
			
		}
		
		internal virtual void onPrevChangeStateEvent(ActorState state)
		{
			
		}
		
		internal virtual void onPostChangeStateEvent(ActorState state)
		{
			
		}
		
		internal virtual void onStopMoving()
		{
			
		}
		
		internal virtual void onStartMoving()
		{
			
		}
		
		internal virtual void onCharDetectedByLaser()
		{
			
		}
		
		internal virtual void onCharDetectedByCamera()
		{
			
		}
		
		public CharRendererController rendererController
		{
			get
			{
				return _rendererController;
			}
		}

		public CharSight sight
		{
			get
			{
				return _sight;
			}
		}
	}
}
