using RallaTo.Common.Utils;
using RallaTo.Engine.Core;
using RallaTo.Engine.Renderers;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;
using Lightomania.Location.Elements.Char.Components;
using Lightomania.Location.Elements.DecorElemets.Butterfly;
using Lightomania.Physics.Collision;
using Lightomania.Location.Elements.Char.Actions;
using Lightomania.Bundles;
using Lightomania.Location.Elements.Char.States.Idle;
using RallaTo.Display.Utils;
using RallaTo.Display;
using System;


namespace Lightomania.Location.Elements.Char.States
{
	
	/// <summary>
	/// Shared base for the states in which a character is held still: staying or stuck. It owns an
	/// eyes controller and an idle controller and attaches both on initialize, after the idle pool
	/// has been chosen for this character's type and this concrete state. Game-state changes reset
	/// the sight, enable idle only in ACTIVE, and set up the goal or lose presentation. Butterfly
	/// bites and shots by another character redirect the idle chain toward a follow process.
	/// </summary>
	public class CharStaticState : CharState
	{
		public CharEyesController eyesController;
		public CharIdleController idleController;
		private MovieClipRenderer _goalEyesRenderer;

    	public CharStaticState()
    	{
    		eyesController = new CharEyesController();
    		idleController = new CharIdleController(); 
    	}

    	protected override void onInitialize()
    	{
			base.onInitialize();
			// setPool inspects `this`, so the subclass type, stay or sticked, decides which pool
			// is built.
			idleController.setPool(charEntity.type, this);
			addComponent(eyesController);
			addComponent(idleController);
			// Applies the current game state at once, so the states below also take effect on
			// first entry.
			onChangeGameState();
    	}


    	internal override void onChangeGameState()
    	{
    		base.onChangeGameState();
    		CharActions.deactivateSight(this, false);
    		// Idle runs only in ACTIVE. GOAL and LOSE then take over animation and eyes.
    		idleController.isActive = loc.gameState == GameState.ACTIVE;
    		switch(loc.gameState)
    		{
				case GameState.GOAL:
					rendererController.mainAnim = CharAnims.char_an_breathe;
					rendererController.play(CharAnims.char_an_breathe);
					// In GOAL the eyes track the lamp through followLamp, which is attached to the
					// eyes controller and not to the idle chain, since idle is now inactive.
					eyesController.addComponent(idleController.followLamp);
					eyesController.targetFollower = idleController.followLamp;
					eyesController.isActive = true;

					if(loc.globalShadowEnabled)
					{
						_goalEyesRenderer = new MovieClipRenderer(LocBundle.char_eyes);
						_goalEyesRenderer.renderPosition = charEntity.position;
						_goalEyesRenderer.renderRotation = charEntity.rotation;
						_goalEyesRenderer.layer = loc.tipsLayer;
						addComponent(_goalEyesRenderer);
						// Index 0 puts the goal eyes below the other children of the tips layer.
						loc.tipsLayer.setChildIndex(_goalEyesRenderer.clip,0);
						AnimationUtil.play(_goalEyesRenderer);
					}
					break;
				case GameState.LOSE:
					// Shows the sad clip only when the character is on screen; otherwise it plays
					// breathing once and stops.
					rendererController.playToEndAndStop(charEntity.screenListener.isInScreenBounds ? CharAnims.char_an_sad : CharAnims.char_an_breathe);
					break;
    		}
    	}

		internal override void onCharShoot (CharEntity charEntity)
		{
			// A roll above 50 switches to following the other character, and only while idle is
			// active.
			if(RandomUtil.randomInt(0, 100) > 50 && idleController.isActive)
			{
				idleController.setProcess(idleController.followChar);
			}
		}

    	internal override void onButterFlyBite (ButterflyEntity butterfly)
    	{
    		if(loc.gameState != GameState.ACTIVE)
    			return;
    		base.onButterFlyBite(butterfly);
    		// While the character is being touched, no follow is set up and no activity is
    		// dispatched.
    		if(charEntity.touchHandler.isTouchedOnChar)
    			return;
    		var process = idleController.followButterfly;
    		// Points the follow at the biting butterfly instead of a random one.
    		process.useRandomButterfly = false;
    		process.butterfly = butterfly;
    		// When impatient or scratching is already running, the follow is only stored as
    		// charImpatient's customFinalProcess and the current clip is not interrupted.
    		if(idleController.currentProcess == idleController.charImpatient || idleController.currentProcess == idleController.charScratching)
    		{
    			idleController.charImpatient.customFinalProcess = process;
    		}
    		else if(idleController.currentProcess == idleController.followButterfly)
    		{
				// Already following: restarting the process switches it to the new butterfly.
				idleController.setProcess(process);
    		}
    		else
    		{
	    		var random = RandomUtil.randomInt(0, 100);
	    		// A roll above 40 plays scratching and anything else plays impatient; either way
	    		// the butterfly follow runs next.
	    		if(random > 40)
	    		{
	    			idleController.charScratching.customFinalProcess = process;
					idleController.setProcess(idleController.charScratching);
	    		}
	    		else
	    		{
	    			idleController.charImpatient.customFinalProcess = process;
					idleController.setProcess(idleController.charImpatient);
	    		}
    		}
			// Dispatched in every branch that gets this far, including the queued one.
			charEntity.activityListener.dispatchActivity();
    	}

		internal override void onRendererChange()
		{
			base.onRendererChange();
			eyesController.onRendererChange();
		}
	}
}
