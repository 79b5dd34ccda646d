/*
 * Moves the player to the next level of the current pack, or to the pack's level map when the
 * current level is the pack's last one.
 */
using Lightomania.Abstracts;
using Lightomania.Data;

namespace Lightomania.Location.Actions
{
	class SkipLevelCommand : AppCommand
	{


		public override void execute()
		{
			var packData = PackList.getPackByNum( app.data.packNum );

			if( app.data.levelNum + 1 > packData.levelsCount )
			{
				Navigation.gotoLevelMap( app.data.packNum, Navigation.Transitions.LOADING );
			}
			else
			{
				app.data.levelNum++;
			    Navigation.playLevel( app.data.packNum, app.data.levelNum, Navigation.Transitions.LOADING );
			}
		}


	}

}
