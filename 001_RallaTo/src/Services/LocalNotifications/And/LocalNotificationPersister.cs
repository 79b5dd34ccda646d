/*
 * Keeps the list of scheduled notification ids, loaded lazily from PersistenceProvider as JSON
 * under STORE_ID on first use. Changes are not written at once: each one queues a flush on
 * DisplayStage that writes the whole list.
 */
using System.Collections.Generic;
using DisplayStage = RallaTo.Display.Stage;
using RallaTo.Platforms;
using Newtonsoft.Json;


namespace RallaTo.Services.LocalNotifications.And
{

	internal class LocalNotificationPersister
	{

		private const string STORE_ID = "RallaTo.Services.LocalNotifications";

		private List<int> _ids;


		public void addScheduledId(int id)
		{
			readFromDiskIfNeeded();
			if (!_ids.Contains(id))
			{
				_ids.Add(id);
				// A flush is queued only when the list actually changed.
				scheduleFlush();
			}
		}


		public void removeScheduledId(int id)
		{
			readFromDiskIfNeeded();
			if (_ids.Contains(id))
			{
				_ids.Remove(id);
				scheduleFlush();
			}
		}


		public IEnumerable<int> getScheduledIds()
		{
			readFromDiskIfNeeded();
			return new List<int>(_ids);
		}


		private void scheduleFlush()
		{
			DisplayStage.addEvent(flush);
		}


		private void flush() 
		{
			PersistenceProvider.instance.writeData(STORE_ID, JsonConvert.SerializeObject(_ids));
		}


		private void readFromDiskIfNeeded() 
		{
			if (_ids != null)
			{
				return;
			}
			
			_ids = new List<int>();
			if (PersistenceProvider.instance.dataExists(STORE_ID))
			{
				string ids = PersistenceProvider.instance.readData(STORE_ID);
				// PopulateObject adds the stored ids into the fresh empty list.
				JsonConvert.PopulateObject(ids, _ids);
			}
		}
	}
}
