/*
 * Plays out a level failure. execute adds the pooled instance to the engine, onInitialize turns
 * off character sleep, deactivates the location and triggers the fail state, and after a delay
 * onUpdate logs the failure and replays the level.
 */
using RallaTo.Engine.Core;
using Lightomania.Abstracts;
using Lightomania.Data;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Elements;

namespace Lightomania.Location.Actions {

    public class LevelFailAction : LocController {

		private readonly DelayActivity _delay = new DelayActivity(2500);


		public LevelFailAction() {
		}


		public static void execute() {
			LevelFailAction actor = loc.actorsPool.levelFailAction;
			loc.engine.addComponent( actor );
		}


		public static void cancel() {
			LevelFailAction actor = loc.actorsPool.levelFailAction;
			if( actor.isInitialized ) {
				loc.engine.removeComponent( actor );
			}
		}


		protected override void onInitialize() {
			isUpdatable = true;
			loc.charSleepEnabled = false;
			loc.deactivate();
			loc.fail();
		}


		protected override void onUpdate() {
			if( _delay.complete ) {
			    // The analytics event name depends on whether this level was ever completed
			    // before.
			    LevelData levelData = PackList.getLevelDataByNum(loc.packNum, loc.levelNum);
			    if (!levelData.completed)
				{
				    app.analytics.logEvent( "Not-passed level failed", "level", loc.packNum+"_"+loc.levelNum );
				}
				else
				{
					app.analytics.logEvent( "Passed-level failed", "level", loc.packNum+"_"+loc.levelNum );
				}

				// The action removes itself and pauses the location before the replay transition
				// starts.
				removeSelf();
				loc.pause();
				Navigation.replayLevel( Navigation.Transitions.QUICK );
			}
		}


	}

}
