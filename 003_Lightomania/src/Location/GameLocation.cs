/*
 * Runs one playable level as a single static instance. createInstance records the pack and level
 * in appData, builds the location through LocationBuilder, initializes it and raises the static
 * create event. disposeInstance stops both sound players, raises the dispose event and stops the
 * engine. Initialization loads the saved LevelData, starts the engine and queues a delayed call
 * that moves the state from INACTIVE to ACTIVE. The state and counter properties raise instance
 * events that other code subscribes to. The helper methods place sprite, tween and particle
 * effects on the display layers, using foreLayer by default.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using RallaTo.Platforms;
using RallaTo.Common.Utils;
using RallaTo.Common.Logging;
using RallaTo.Display;
using RallaTo.Engine.Core;
using RallaTo.Engine.Media;
using RallaTo.Engine.Particles;
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;
using RallaTo.Engine.Data;
using RallaTo.Motion;
using RallaTo.Motion.Easing;
using Lightomania.Abstracts;
using Lightomania.Data;
using Lightomania.Data.Repository;
using Lightomania.Physics;
using Lightomania.Location.Input;
using Lightomania.Location.Shadow;
using Lightomania.Location.Data;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Components;
using Lightomania.Location.Controllers;
using Lightomania.Location.Elements.Char;
using Lightomania.Location.Elements.Lamp;
using Lightomania.Location.Elements.Saucepan;
using Lightomania.Location.Elements.DecorElemets.Butterfly;
using Lightomania.Location.Elements.DecorElemets.Cockroach;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace Lightomania.Location
{	
	public class GameLocation : AppContext
	{	
		public static event Action locationCreateEvent
		{
			add { _locationCreateEvent += value; }
			remove { _locationCreateEvent -= value; }
		}
		
		public static event Action locationDisposeEvent
		{
			add { _locationDisposeEvent += value; }
			remove { _locationDisposeEvent -= value; }
		}
		
		public event Action gameStateChangeEvent
		{
			add { _gameStateChangeEvent += value; }
			remove { _gameStateChangeEvent -= value; }
		}
		
		public event Action flashCountChangeEvent
		{
			add { _flashCountChangeEvent += value; }
			remove { _flashCountChangeEvent -= value; }
		}
		
		public event Action jumpCountChangeEvent
		{
			add { _jumpCountChangeEvent += value; }
			remove { _jumpCountChangeEvent -= value; }
		}

        public event Action<CharEntity> charShootEvent
		{
			add { _charShootEvent += value; }
			remove { _charShootEvent -= value; }
		}
		
		public event Action carTouchEvent
		{
			add { _carTouchEvent += value; }
			remove { _carTouchEvent -= value; }
		}

        public event Action routerTouchEvent
        {
            add { _routerTouchEvent += value; }
            remove { _routerTouchEvent -= value; }
        }

        public event Action laserMissRouterEvent
        {
            add { _laserMissRouterEvent += value; }
            remove { _laserMissRouterEvent -= value; }
        }

        /// <summary>
        /// Set only by createInstance and cleared only by disposeInstance. A second createInstance
        /// without a dispose in between throws.
        /// </summary>
        public static GameLocation instance { get; private set; }
		public static void createInstance(int packNum, int levelNum, DisplayContainer container, LocationBehaviour behaviour)
		{
			_logger.debug("initialize");
			if (instance != null)
			{
				throw new Exception("Instance already exists");
			}
			
			// These are written before building because initialize reads appData.packNum and
			// appData.levelNum to load the level's saved data.
			appData.levelNum = levelNum;
            appData.packNum = packNum;
			// The instance is stored before initialize runs, so GameLocation.instance is already
			// set while the engine starts.
			instance = new LocationBuilder().createLocation(packNum, levelNum, container, behaviour);
			instance.initialize();
			
			// A level without a lamp is rejected, but only after it has been built and
			// initialized.
			if (instance.lamp == null)
			{
				throw new Exception("Lamp not found on location");
			}
			
			EventUtil.dispatch(_locationCreateEvent);
		    // A full collection runs after loading, then low-latency mode is set for play.
		    // disposeInstance switches back to Interactive.
		    GC.Collect();
            GCSettings.LatencyMode = GCLatencyMode.LowLatency;
		}
		
		public static void disposeInstance()
		{
			_logger.debug("disposeInstance");
			if (instance == null)
			{
				throw new Exception("Instance does not exist");
			}
			// Sounds are stopped and the dispose event is raised while instance is still set, so
			// handlers can still read the location before the engine stops and the reference is
			// cleared.
			instance.shortEffects.stopAll();
            instance.longEffects.stopAll();

			EventUtil.dispatch(_locationDisposeEvent);
            instance.dispose();
			instance = null;

			GCSettings.LatencyMode = GCLatencyMode.Interactive;
		}
		
		#region Events
		private static Action _locationCreateEvent;
		private static Action _locationDisposeEvent;
		
		private Action _gameStateChangeEvent;
		private Action _flashCountChangeEvent;
		private Action _jumpCountChangeEvent;
        private Action<CharEntity> _charShootEvent;
		private Action _routerTouchEvent;
		private Action _laserMissRouterEvent;
		private Action _carTouchEvent;
		#endregion
		
		public LocInputController	  	input;		
		public LocInputWrapper		  	inputWrapper;
        public LocInputListener  	    inputListener;
		public Engine				  	engine;				
		public DisplayContainer		    content;		
		public LevelConfig				levelConfig;
        public WalkthroughConfig        walkthroughConfig;
        public PhysicsWorld				world;				
		public LocationTimeCounter	  	timeCounter;
        public LocScrollController      scroll;
		public LocationActivityListener activityListener;			
		public CharEntity			    charRed;
		public CharEntity			    charPurple;
		public SaucepanController	 	saucepanController;
		public GlobalShadowController 	globalShadowController;
		public bool					 	globalShadowEnabled = false;
		public LocLightingController 	lightingController;
        public BackSoundsController     backSoundsController;
        public LampEntity				lamp;
		public ActorsPool			 	actorsPool;
        public List<ButterflyEntity>     butterflies = new List<ButterflyEntity>();
        public List<CockroachEntity>     cockroaches = new List<CockroachEntity>();
        public bool charSleepEnabled = true;

		public readonly int  overMargin = 50;
		/// <summary>
		/// Short and long effects use separate players, and both are stopped in disposeInstance
		/// before the dispose event.
		/// </summary>
		public readonly SoundPlayer shortEffects = new SoundPlayer("short", 16);
        public readonly SoundPlayer longEffects = new SoundPlayer("long", 6);
		
		public DisplayContainer backLayer;
		public DisplayContainer wallShadowLayer;
		public DisplayContainer saucepanLayer;
		public DisplayContainer floorLayer;
		public DisplayContainer bugsLayer;
		public DisplayContainer shadowsLayer;
		public DisplayContainer trajectoryLayer;
		public DisplayContainer backElementsLayer;
		public DisplayContainer middleLayer;
		public DisplayContainer stickyFrontLayer;
		public DisplayContainer elementsLayer;
		public DisplayContainer jointsLayer;
		public DisplayContainer frontElementsLayer;
        public DisplayContainer foreLayer;
        public DisplayContainer locParticlesLayer;
		public DisplayContainer tipsLayer;
		public Vector2 contentOffset;
		
		private int _levelNum;
		private int _packNum;
		private int _flashCount;
		private int _jumpCount;
		private LevelData _levelData;
		private GameState _gameState;
		private LocationBehaviour _behaviour;
		public int totalRevolutePressed = 0;
        public int revoluteCount = 0;

        public bool verticalScrollEnabled;
		
		public GameLocation()
		{
		}
		
		private void initialize()
		{
			// This goes through the property, so gameStateChangeEvent fires even on this first
			// assignment.
			gameState = GameState.INACTIVE;
			actorsPool = new ActorsPool();
            // Vertical scrolling is turned on only for the IPHONE4 device type.
            verticalScrollEnabled = (app.platform.deviceType == DeviceType.IPHONE4);
		    
			_levelData = PackList.getLevelDataByNum(appData.packNum, appData.levelNum);
			
			engine.start();
			
			// The location stays INACTIVE until the engine runs this component and it calls
			// activate, with a delay argument of 500.
			DelayLocationCall task = new DelayLocationCall(activate, 500);
			engine.addComponent(task);
		}
		
		private void dispose()
		{
			engine.stop();
		}
		
		/// <summary>
		/// Half the difference between a 768-wide layout and the app width. For example, width 640
		/// gives (768 - 640) / 2 = 64. The result is negative when the app is wider than 768, and
		/// integer division drops any odd half.
		/// </summary>
		public int getDeviceConditionX()
		{
			return (768 - (int)appSize.X) / 2;
		}
		
		/// <summary>
		/// The same calculation for height against 1024. For example, height 960 gives (1024 - 960)
		/// / 2 = 32.
		/// </summary>
		public int getDeviceConditionY()
		{
			return (1024 - (int)appSize.Y) / 2;
		}
		
		public void setLevel(int pack, int level)
		{
			_levelNum = level;
            _packNum = pack;
			// Both fields are set before the read, because levelNum here is the property backed by
			// the just-assigned _levelNum. The pack number goes through
			// PackList.patchVersionPackNum first.
			levelConfig = appData.levelRepo.readLevel(PackList.patchVersionPackNum(_packNum, levelNum), levelNum);
		}

        public void dispatchCharShootEvent(CharEntity charEntity)
		{
			EventUtil.dispatch(_charShootEvent, charEntity);
		}
		
		public void dispatchCarTouchEvent()
		{
			EventUtil.dispatch(_carTouchEvent);
		}

        public void dispatchRouterTouchEvent()
		{
			EventUtil.dispatch(_routerTouchEvent);
		}
		
		/// <summary>
		/// Misses are counted only in GAME_PLAY on the same level as appData.lastPlayedLevel. Moving
		/// to another level resets the counter. On the third miss the counter goes back to 0 and
		/// the event is raised, so the tip fires once every three misses.
		/// </summary>
		public void onLaserMissRouter()
		{
			if (appData.lastPlayedLevel == _levelNum && _behaviour == LocationBehaviour.GAME_PLAY)
			{
				appData.triesInLevelForLaserTip++;
			}
			else if (appData.lastPlayedLevel != _levelNum)
			{
				appData.triesInLevelForLaserTip = 0;
			}
			if (appData.triesInLevelForLaserTip >= 3)
			{
				appData.triesInLevelForLaserTip = 0;
				EventUtil.dispatch(_laserMissRouterEvent);
			}
		}
		
		public CharEntity findOtherChar(Entity character)
		{
			// Any entity other than charRed yields charRed, including one that is not a character
			// at all. Only charRed itself yields charPurple.
			return character != charRed ? charRed : charPurple;
		}
		
		public string findOtherCharTag(CharEntity character)
		{
			// The choice is made by tag, not by reference: any tag other than CHAR_RED maps to
			// CHAR_RED.
			return character.tag == PhysicsTag.CHAR_RED ? PhysicsTag.CHAR_PURPLE : PhysicsTag.CHAR_RED;
		}
		
		public bool charTouched { get {
			// True when either character exists and reports a touch on itself. A missing character
			// counts as untouched.
			return (charRed != null && charRed.touchHandler.isTouchedOnChar) ||
				   (charPurple != null && charPurple.touchHandler.isTouchedOnChar);
		}}
		
		public void activate()
		{
			// Only pause and resume change engine.isPaused. activate, deactivate, fail and goal
			// change the state alone.
			gameState = GameState.ACTIVE;
		}
		
		public void deactivate()
		{
			gameState = GameState.INACTIVE;
		}

        public void fail()
		{
			gameState = GameState.LOSE;
		}
		
		public void goal()
		{
			gameState = GameState.GOAL;
		}
		
		public void pause()
		{
			gameState = GameState.PAUSED;
			engine.isPaused = true;
		}
		
		public void resume()
		{
			// Sets ACTIVE whatever the state was before pause.
			gameState = GameState.ACTIVE;
			engine.isPaused = false;
		}
		
		public SpriteRenderer showBitmapEffect(SpriteResource resource, Position position, DisplayContainer layer = null)
		{
			return showBitmapEffect(resource, position.toVector(), layer);
		}
		
		public SpriteRenderer showBitmapEffect(SpriteResource resource, Vector2 position, DisplayContainer layer = null)
		{
			DisplayContainer layerLocal = layer != null ? layer : foreLayer;
			
			// Effects come from a shared pool and run as engine components. The returned renderer
			// lets the caller adjust the effect after it starts.
			BitmapEffect effect = BitmapEffect.pool.getObject();
			effect.resource = resource;
			effect.position = position;
			effect.layer = layerLocal;

			engine.addComponent(effect);
			
			return effect;
		}
		
		public void showTweenEffect(SpriteResource resource, Position position, float scaleFactor = 1f){
			Sprite effect = new Sprite(resource);
			effect.position = position.toVector();
			// The sprite starts at 0.1 scale and grows to scaleFactor over 200. It then holds for
			// 250 with no property changed and shrinks to 0 over 200. Finally it detaches itself,
			// 650 in all.
			effect.scaleXY = 0.1f;

			foreLayer.addChild(effect);
			
            TweenUtil.tween(engine, effect).duration(200).add(DisplayObject.SCALE_XY, scaleFactor).easing(Sine.easeOut)
				.tween(250)
				.tween(200).add(DisplayObject.SCALE_XY, 0f).easing(Sine.easeIn).onComplete(effect.detachFromContainer);
		}
		
		public void showParticleEffect(ParticleResource resource, Position position, DisplayContainer layer = null)
		{
			showParticleEffect(resource, position.toVector(), layer);
		}
		
		public void showParticleEffect(ParticleResource resource, Vector2 position, DisplayContainer layer = null)
		{
			// The emitter is only attached to the layer; nothing in this method removes it later.
			ParticlesEmitter effect = ParticlesEmitter.create(resource);
			effect.position = position;
			((layer != null) ? layer : foreLayer).addChild(effect);
		}
		
		public void fadeContent()
		{
			// Tweens brightness to 0.5 over 300, and unfadeContent tweens it back to 1.0 over the
			// same duration.
			TweenUtil.tweenSelf(content).duration(300).add(DisplayObject.BRIGHTNESS, 0.5f);
		}
		
		public void unfadeContent()
		{
			TweenUtil.tweenSelf(content).duration(300).add(DisplayObject.BRIGHTNESS, 1.0f);
		}
		#region getrs setters
		public GameState gameState
		{
			get { return _gameState; }
			private set
			{
				// There is no equality check, so every assignment raises gameStateChangeEvent,
				// unlike flashCount and jumpsCount.
				_gameState = value;
				EventUtil.dispatch(_gameStateChangeEvent);
			}
		}
		
		public int flashCount
		{
			get { return _flashCount; }
			set
			{
				// Setting the same value again raises nothing.
				if (_flashCount == value) return;
				_flashCount = value;
				EventUtil.dispatch(_flashCountChangeEvent);
			}
		}
		
		public int jumpsCount
		{
			get { return _jumpCount; }
			set
			{
				if (_jumpCount == value) return;
				_jumpCount = value;
				EventUtil.dispatch(_jumpCountChangeEvent);
			}
		}
		
		public LocationBehaviour behaviour
		{
			get { return _behaviour; }
			set { _behaviour = value; }
		}
		
		public int levelNum
		{
			get { return _levelNum; }
		}
		
		public int packNum
		{
			get { return _packNum; }
		}
		
		public LevelData levelData
		{
			get { return _levelData; }
		}
		#endregion
		public void flushLocationData()
		{
			// Flashes and jumps keep the best value stored so far. For example, with 2 flashes
			// stored, 3 collected now gives 3, while 1 collected keeps 2. time and maxJumps are
			// overwritten on every call.
			if (_flashCount > _levelData.flashesCollected) _levelData.flashesCollected = _flashCount;
			if (_levelData.totalJumps < _jumpCount) _levelData.totalJumps = _jumpCount;

			// timeCounter and levelConfig must be set before this is called.
			_levelData.time = timeCounter.getTime();
			_levelData.maxJumps = levelConfig.maxJumps;
		}
		
		public Vector2 globalToLocal(Vector2 point)
		{
            Vector2 scale = Stage.root.scale;
			// Only divides by the root stage scale and applies no offset. For example, (300, 400)
			// at scale (1.5, 2) becomes (200, 200).
			return new Vector2(point.X / scale.X, point.Y / scale.Y);
		}
		
		public bool isOutOfScreen(Position position)
		{
			// Any position outside appSizeRect counts as out of screen; overMargin plays no part
			// in this check.
			return !appSizeRect.Contains(position.toVector());
		}
        private static readonly Logger _logger = Logger.create<GameLocation>();
    }
}
