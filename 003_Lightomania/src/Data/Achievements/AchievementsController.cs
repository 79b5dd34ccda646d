/*
 * Tracks game achievements as a dictionary of AchievementData records keyed by the internal string
 * ids declared below. Each record starts at 0 with a fixed target. Gameplay code calls the event
 * methods, which either add one to a counter or overwrite it with a total recomputed from PackList
 * or AppData. updateDataWithGameCenter loads remote progress through GameCenterApi and merges it
 * in compareAndSaveData, which then saves the app. The id handed to each AchievementData is
 * swapped for a value from a fixed table only when gameConfig.isPlayPhoneVersion is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RallaTo.Common.Data;
using Lightomania.Data.Localization;
using Lightomania.Location;
using RallaTo.Common.Utils;
using RallaTo.Services.GameCenter;

namespace Lightomania.Data.Achievements
{
	public class AchievementsController : Lightomania.Abstracts.AppContext
	{
		public static readonly string A_PACK1_COMPLETED = "a_pack1_completed";
		public static readonly string A_PACK1_LIGHTS = "a_pack1_lights";
		public static readonly string A_PACK1_WINGS = "a_pack1_wings";
		public static readonly string A_PACK2_COMPLETED = "a_pack2_completed";
		public static readonly string A_PACK2_LIGHTS = "a_pack2_lights";
		public static readonly string A_PACK2_WINGS = "a_pack2_wings";
		public static readonly string A_PACK3_COMPLETED = "a_pack3_completed";
		public static readonly string A_PACK3_LIGHTS = "a_pack3_lights";
		public static readonly string A_PACK3_WINGS = "a_pack3_wings";
		public static readonly string A_LIGHT_1 = "a_light_1";
		public static readonly string A_LIGHT_2 = "a_light_2";
		public static readonly string A_LIGHT_3 = "a_light_3";
		public static readonly string A_LIGHT_4 = "a_light_4";
		public static readonly string A_LAMP = "a_lamp";
		public static readonly string A_WINGS1 = "a_wings1";
		public static readonly string A_WINGS2 = "a_wings2";
		public static readonly string A_WINGS3 = "a_wings3";
		public static readonly string A_FACEBOOK = "a_facebook";
		public static readonly string A_JUMP1 = "a_jump1";
		public static readonly string A_JUMP2 = "a_jump2";
		public static readonly string A_JUMP3 = "a_jump3";
		public static readonly string A_JUMP4 = "a_jump4";
		public static readonly string A_TV = "a_tv";
		public static readonly string A_PORTAL = "a_portal";
		public static readonly string A_TIME = "a_time";
		public static readonly string A_JUMP5 = "a_jump5";
		public static readonly string A_JUMP6 = "a_jump6";
		public static readonly string A_JUMP7 = "a_jump7";
		public static readonly string A_TINS = "a_tins";
		public static readonly string A_STICKY = "a_sticky";

		/// <summary>
		/// Holds an entry for every id added in the constructor, so getLocalizedAchivId finds each
		/// of them when isPlayPhoneVersion is set.
		/// </summary>
		private static Dictionary<string,string> _playPhoneAchivsIds = new Dictionary<string, string>(){
			{A_PACK1_COMPLETED,"1634"},
			{A_PACK1_LIGHTS,"1636"},
			{A_PACK1_WINGS,"1638"},
			{A_PACK2_COMPLETED,"1640"},
			{A_PACK2_LIGHTS,"1642"},
			{A_PACK2_WINGS,"1644"},
			{A_PACK3_COMPLETED,"-1"},
			{A_PACK3_LIGHTS,"-1"},
			{A_PACK3_WINGS,"-1"},
			{A_LIGHT_1,"1646"},
			{A_LIGHT_2,"1648"},
			{A_LIGHT_3,"1650"},
			{A_LIGHT_4,"1652"},
			{A_LAMP,"-1"},
			{A_WINGS1,"1654"},
			{A_WINGS2,"1656"},
			{A_WINGS3,"1658"},
			{A_FACEBOOK,"1660"},
			{A_JUMP1,"1662"},
			{A_JUMP2,"1664"},
			{A_JUMP3,"1666"},
			{A_JUMP4,"1668"},
			{A_TV,"-1"},
			{A_PORTAL,"1670"},
			{A_TIME,"1672"},
			{A_JUMP5,"1674"},
			{A_JUMP6,"1676"},
			{A_JUMP7,"1678"},
			{A_TINS,"1680"},
			{A_STICKY,"1682"}
		};

		/// <summary>
		/// addItem resolves ids through Application.instance, so this can only run once
		/// Application.instance and its gameConfig exist. Adding the same id twice would throw
		/// ArgumentException from Dictionary.Add.
		/// </summary>
		public AchievementsController (){
			items = new Dictionary<string, AchievementData>();
			
			addItem(A_PACK1_COMPLETED,0,24);
			addItem(A_PACK1_LIGHTS,0,72);
			addItem(A_PACK1_WINGS,0,24);
			addItem(A_PACK2_COMPLETED,0,24);
			addItem(A_PACK2_LIGHTS,0,72);
			addItem(A_PACK2_WINGS,0,24);
			addItem(A_PACK3_COMPLETED,0,24);
			addItem(A_PACK3_LIGHTS,0,72);
			addItem(A_PACK3_WINGS,0,24);
			addItem(A_LIGHT_1,0,50);
			addItem(A_LIGHT_2,0,100);
			addItem(A_LIGHT_3,0,150);
			addItem(A_LIGHT_4,0,3);
			addItem(A_LAMP,0,100);
			addItem(A_WINGS1,0,10);
			addItem(A_WINGS2,0,20);
			addItem(A_WINGS3,0,40);
			addItem(A_FACEBOOK,0,1);
			addItem(A_JUMP1,0,50);
			addItem(A_JUMP2,0,500);
			addItem(A_JUMP3,0,50);
			addItem(A_JUMP4,0,500);
			addItem(A_TV,0,10);
			addItem(A_PORTAL,0,300);
			addItem(A_TIME,0,5);
			addItem(A_JUMP5,0,5);
			addItem(A_JUMP6,0,250);
			addItem(A_JUMP7,0,250);
			addItem(A_TINS,0,20);
			addItem(A_STICKY,0,250);
		}

		/// <summary>
		/// Keyed by the internal constant ids, not the localized ones, so gameplay calls and saved
		/// data both look items up by the constants above.
		/// </summary>
		public Dictionary<string, AchievementData> items {get;private set;}

		private void addItem(string id,int currentValue,int targetValue){
			var localizedId = getLocalizedAchivId(id);
			items.Add(id,new AchievementData(localizedId,currentValue,targetValue));
		}

		/// <summary>
		/// Uses the dictionary indexer, so an id that was never added throws KeyNotFoundException
		/// instead of returning null.
		/// </summary>
		public AchievementData getItem(string id){
			return items[id];
		}

		private static string getLocalizedAchivId(string id)
		{
			if(Application.instance.gameConfig.isPlayPhoneVersion)
				return _playPhoneAchivsIds[id];
			else
				return id;
		}

		/// <summary>
		/// Does nothing unless gameCenterEnabled. When not connected, the load is attached to
		/// connectEvent before connect() is called, so it runs once the connection is reported.
		/// When already connected, it loads straight away. Either way the result ends in
		/// compareAndSaveData.
		/// </summary>
		public void updateDataWithGameCenter(){
			if(gameConfig.gameCenterEnabled)
			{
				if(!GameCenterApi.isConnected){
					GameCenterApi.connectEvent+=()=>{
						GameCenterApi.loadAchievements(compareAndSaveData);
					};
					GameCenterApi.connect();
				}
			else
				GameCenterApi.loadAchievements(compareAndSaveData);
			}
		}

		public void postAllAchievements()
		{
			foreach (var item in items) {
				var achiv = item.Value;
				achiv.postCurrentState();
			}
		}

		/// <summary>
		/// result is read as percent complete per internal id; a missing key leaves val at 0.
		/// </summary>
		private void compareAndSaveData(Dictionary<string,double> result)
		{
			foreach (var item in this.items) {
				var achiv = item.Value;
				double val;
				result.TryGetValue(item.Key,out val);
				// Converts the percent to a count and truncates it: a target of 24 at 33.3 percent
				// gives 24*33.3/100 = 7.992, stored as 7.
				var value = (int)(achiv.targetValue * val/100);
				// Remote progress at or above the local value is adopted. A lower remote value
				// means local is ahead, so the local state is posted instead.
				if(value>=achiv.currentValue)
					achiv.initCurrentValue(value);
				else
					achiv.postCurrentState();
			}
			app.saveNow();
		}

		/// <summary>
		/// Overwrites rather than increments: each value is recomputed per pack (1 to 3) or from
		/// AppData totals, so repeated calls do not double count. The three wings items share one
		/// total and differ only in target (10, 20, 40).
		/// </summary>
		public void levelCompletedAction()
		{
			getItem(A_PACK1_COMPLETED).currentValue = PackList.totalCompletedLevels(PackList.getPackByNum(1));
			getItem(A_PACK1_LIGHTS).currentValue = PackList.totalFlashes(PackList.getPackByNum(1));
			getItem(A_PACK1_WINGS).currentValue = PackList.totalWings(PackList.getPackByNum(1));
			getItem(A_PACK2_COMPLETED).currentValue = PackList.totalCompletedLevels(PackList.getPackByNum(2));
			getItem(A_PACK2_LIGHTS).currentValue = PackList.totalFlashes(PackList.getPackByNum(2));
			getItem(A_PACK2_WINGS).currentValue = PackList.totalWings(PackList.getPackByNum(2));
			getItem(A_PACK3_COMPLETED).currentValue = PackList.totalCompletedLevels(PackList.getPackByNum(3));
			getItem(A_PACK3_LIGHTS).currentValue = PackList.totalFlashes(PackList.getPackByNum(3));
			getItem(A_PACK3_WINGS).currentValue = PackList.totalWings(PackList.getPackByNum(3));
			getItem(A_WINGS1).currentValue = appData.totalWings;
			getItem(A_WINGS2).currentValue = appData.totalWings;
			getItem(A_WINGS3).currentValue = appData.totalWings;
			getItem(A_LAMP).currentValue = appData.totalCompletedLevels;
		}

		/// <summary>
		/// The checks are independent. A lamp reached with one jump, three flashes and getTime() at
		/// most 10000 bumps A_JUMP5, A_TIME and A_LIGHT_4 together.
		/// </summary>
		public void gotLamp(GameLocation loc)
		{
			if(loc.jumpsCount==1)
				getItem(A_JUMP5).currentValue++;
			if(loc.timeCounter.getTime()<=10000)
				getItem(A_TIME).currentValue++;
			if(loc.jumpsCount==1 && loc.flashCount == 3)
				getItem(A_LIGHT_4).currentValue++;
		}

		/// <summary>
		/// Assigns the same running total to all three items, which differ only in target (50, 100,
		/// 150).
		/// </summary>
		public void collectFlash()
		{
			getItem(A_LIGHT_1).currentValue = appData.totalFlashes;
			getItem(A_LIGHT_2).currentValue = appData.totalFlashes;
			getItem(A_LIGHT_3).currentValue = appData.totalFlashes;
		}

		public void touchFacebook()
		{
			getItem(A_FACEBOOK).currentValue++;
		}

		/// <summary>
		/// This and the methods below add one per call; nothing here stops a value from passing its
		/// target.
		/// </summary>
		public void redJump()
		{
			getItem(A_JUMP1).currentValue++;
			getItem(A_JUMP2).currentValue++;
		}

		public void purpleJump()
		{
			getItem(A_JUMP3).currentValue++;
			getItem(A_JUMP4).currentValue++;
		}

		public void useTV()
		{
			getItem(A_TV).currentValue++;
		}

		public void useSaucepan()
		{
			getItem(A_PORTAL).currentValue++;
		}

		public void reboundRed()
		{
			getItem(A_JUMP6).currentValue++;
		}

		public void reboundPurple()
		{
			getItem(A_JUMP7).currentValue++;
		}

		public void sticky()
		{
			getItem(A_STICKY).currentValue++;
		}

		public void pushTin()
		{
			getItem(A_TINS).currentValue++;
		}

		/// <summary>
		/// Zeroes every item and calls postCurrentState on each one after zeroing it.
		/// </summary>
		public void resetPersistentData(){
			foreach (var item in this.items) {
				var achiv = item.Value;
				achiv.currentValue = 0;
				achiv.postCurrentState();
			}
		}

		/// <summary>
		/// Copies the dictionary into a list of key/value pairs so ListUtil.getRandomItem can pick
		/// one. The chosen item is then set straight to its target and posted.
		/// </summary>
		public void completeRandomAchievement(){
			var list = items.ToList();
			var val = ListUtil.getRandomItem(list);
			val.Value.currentValue = val.Value.targetValue;
			val.Value.postCurrentState();
		}
	}
}
