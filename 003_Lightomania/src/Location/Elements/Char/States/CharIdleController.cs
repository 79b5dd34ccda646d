/*
 * Runs the character's idle behaviour as a chain of idle processes, one at a time. setPool fills a
 * weighted pool for the character's colour and state, and setProcess starts a process and
 * subscribes to its completion. When a process completes, it either names the next process or the
 * controller draws one from the pool, so the chain keeps itself going. The eyes follow the active
 * process: they track a follow target, look at the user, or switch off. Turning isActive off stops
 * the running process, and setProcess does nothing while the controller is inactive.
 */
using System.Collections.Generic;
using RallaTo.Engine.Components;
using RallaTo.Engine.Core;
using Lightomania.Location.Data;
using System;
using Lightomania.Location.Elements.Char.States.Idle;


namespace Lightomania.Location.Elements.Char.States
{
	
	public class CharIdleController : CharStateContext
	{
		/// <summary>
		/// Weighted set that supplies the next process when a finished process names no successor;
		/// setPool rebuilds it.
		/// </summary>
		public WeightPool<CharIdleProcess> processPool;
		public CharCough charCough;
		/// <summary>
		/// Only one process runs at a time; removeProcess must clear this before a new one is
		/// assigned.
		/// </summary>
		private CharIdleProcess _currentProcess;
		private bool _isActive;
		public FollowButterfly followButterfly = new FollowButterfly();
		public FollowBug followBug = new FollowBug();
		public FollowLamp followLamp = new FollowLamp();
		public LookAtUser lookAtUser = new LookAtUser();
		public FollowChar followChar = new FollowChar();
		public CharHit charHit = new CharHit();
		public CharImpatient charImpatient = new CharImpatient();
		public CharHappy3 charHappy3 = new CharHappy3();
		public FollowMouse followMouse = new FollowMouse();
		public CharScratching charScratching = new CharScratching();
		public CharImpossiblePull charImpossiblePull = new CharImpossiblePull();
		public CharHappy2 charHappy2 = new CharHappy2();
		public bool animationEnabled = true;

		/// <summary>
		/// Picks the pool from colour and the concrete state type. For any other combination,
		/// processPool keeps whatever it held before.
		/// </summary>
		public void setPool(CharType charType, CharState state)
		{
			if(charType == CharType.RED && state is CharStayState)
			{
				createRedStayPool();
				return;
			}
			if(charType == CharType.RED && state is CharStickedState)
			{
				createRedStickedPool();
				return;
			}
			if(charType == CharType.PURPLE && state is CharStayState)
			{
				createPurpleStayPool();
				return;
			}
			if(charType == CharType.PURPLE && state is CharStickedState)
			{
				createPurpleStickedPool();
				return;
			}
		}

		/// <summary>
		/// The weights sum to 69. Six entries have 10 each, and happy2, impatient and
		/// impossiblePull have 3 each.
		/// </summary>
		private void createRedStayPool()
		{
			processPool = new WeightPool<CharIdleProcess>(new Dictionary<CharIdleProcess, int>
			{
				{followButterfly, 10},
				{followBug, 10},
				{followLamp, 10},
				{lookAtUser, 10},
				{followChar, 10},
				{charHappy2, 3},
				{charImpatient, 3},
				{charImpossiblePull, 3},
				{charScratching, 10},
			});
		}

		/// <summary>
		/// A fresh cough process is built each time this pool is set up. It has no followBug, and
		/// scratching and cough carry 15 each, so the weights sum to 79.
		/// </summary>
		private void createPurpleStayPool()
		{
			charCough = new CharCough();
			processPool = new WeightPool<CharIdleProcess>(new Dictionary<CharIdleProcess, int>
			{  
				{followButterfly, 10},
				{followLamp, 10},
				{lookAtUser, 10},
				{followChar, 10},
				{charHappy2, 3},
				{charImpatient, 3},
				{charImpossiblePull, 3},
				{charScratching, 15},
				{charCough, 15},
			});
		}

		/// <summary>
		/// There is no followBug in this pool. The weights sum to 59: 4×10 + 3×3 + 10.
		/// </summary>
		private void createRedStickedPool()
		{
			processPool = new WeightPool<CharIdleProcess>(new Dictionary<CharIdleProcess, int>
			{  
				{followButterfly, 10},
				{followLamp, 10},
				{lookAtUser, 10},
				{followChar, 10},
				{charHappy2, 3},
				{charImpatient, 3},
				{charImpossiblePull, 3},
				{charScratching, 10},
			});
		}

		private void createPurpleStickedPool()
		{
			processPool = new WeightPool<CharIdleProcess>(new Dictionary<CharIdleProcess, int>
			{   
				{followButterfly, 10},
				{followLamp, 10},
				{lookAtUser, 10},
				{followChar, 10},
				{charHappy2, 3},
				{charImpatient, 3},
				{charImpossiblePull, 3},
				{charScratching, 10},
			});
		}

		/// <summary>
		/// Idle runs only while the sight is off. When the sight closes, breathing resumes and
		/// lookAtUser starts. setProcess runs even when isActive was already true.
		/// </summary>
		public void onSightActivateEvent(bool isSightActive)
		{
			isActive = !isSightActive;
			if(isActive)
			{
				charState.rendererController.mainAnim = CharAnims.char_an_breathe;
				charState.rendererController.play(CharAnims.char_an_breathe);
				setProcess(lookAtUser);
			}
		}

		protected override void onDispose()
		{
			base.onDispose();
			_currentProcess = null;
			_isActive = false;
			isUpdatable = false;
		}

		public void setProcess(CharIdleProcess process)
		{
			// Calls made while inactive are dropped, so a caller must set isActive before starting
			// a process.
			if(!_isActive)
				return;
			if(_currentProcess != null)
			{
				// Stops, unsubscribes and detaches the old process so that its completion can no
				// longer trigger a switch.
				removeProcess();
			}
			_currentProcess = process; 
			_currentProcess.processCompleteEvent +=  onCurrentStateComplete;
			// A process is attached as a component only once; later runs just call start.
			if(!_currentProcess.isInitialized)
				addComponent(_currentProcess);
			_currentProcess.start();
			// FollowTargetController processes drive the eyes. LookAtUser turns the eyes on and
			// keeps the current targetFollower. Any other process turns the eyes off.
			if(_currentProcess is FollowTargetController)
			{
				eyesController.targetFollower = _currentProcess as FollowTargetController;
				eyesController.isActive = true;
			}
			else if(_currentProcess is LookAtUser)
			{
				eyesController.isActive = true;
			}
			else
			{
				eyesController.targetFollower = null;
				eyesController.isActive = false;
			}
		}

		/// <summary>
		/// A process reports completion with an optional successor; null means draw a random one
		/// from processPool.
		/// </summary>
		private void onCurrentStateComplete(CharIdleProcess nextProcess)
		{
			// Detaching first leaves _currentProcess null, so the setProcess below skips its own
			// removal.
			removeProcess();
			if(nextProcess == null)
			{
				setProcess(processPool.acquireObject());
			}
			else
			{
				setProcess(nextProcess);
			}
		}

		private void removeProcess()
		{
			if(_currentProcess == null)
				return;
			_currentProcess.stop();
			_currentProcess.processCompleteEvent -=  onCurrentStateComplete;
			_currentProcess.removeSelf();
			_currentProcess = null;
		}

		public void breakAndPlayAnimation(CharAnims anim)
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
				// Acts only on a real change. Switching off removes the current process. Switching
				// on starts nothing, so callers follow it with setProcess.
				if(_isActive != value)
				{
					if(_currentProcess != null && !value)
					{
						removeProcess();
					}
					_isActive = value;
					isUpdatable = value;
					eyesController.isActive = value;
				}
			}
		}

		public CharEyesController eyesController
		{
			get
			{
				// Depends on the parent state being a CharStaticState.
				return (charState as CharStaticState).eyesController;
			}
		}

		public	CharIdleProcess	currentProcess
		{
			get
			{
				return _currentProcess;
			}
		}
	}
}
