/*
 * Loads and saves the application's persisted state as two JSON blobs under one storage id taken
 * from the active game config. One is a signed blob built from AppDataTO and the other a secure
 * blob built from SecureDataTO. loadData reads the signed blob first and then the secure one, and
 * each deserialized transfer object applies itself to the running app. saveData writes both back
 * and, for the AMAZON config, also posts achievements. The public enabled flag gates loading,
 * saving and deleting alike, so clearing it makes all three do nothing.
 */
using RallaTo.Common.Logging;
using RallaTo.Projects;
using Lightomania.Abstracts;
using System;
using System.Linq;
using Newtonsoft.Json;
using Microsoft.Xna.Framework;
using Newtonsoft.Json.Converters;

namespace Lightomania.Data
{
    class AppPersister : AppPersisterBase
    {
        static readonly Logger _logger =
            Logger.create<AppPersister>();
        
        /// <summary>
        /// Static, so every instance shares one id, and each constructor call overwrites it with
        /// the current config's storageId.
        /// </summary>
        private static string _storageId;

        protected Application app
        {
            get { return AppContext.app; }
        }

        protected AppData appData
        {
            get { return AppContext.appData; }
        }

        public bool enabled = true;

        /// <summary>
        /// Reads AppContext.app at construction, so the application and its gameConfig must already
        /// be set before this object is created.
        /// </summary>
        public AppPersister ()
		{
            _storageId = app.gameConfig.storageId;
        }

        public void loadData()
        {
            if (!enabled) return;
            _logger.warn("reading state...");
            loadBaseData();
            
            loadSecureData();
        }

        protected override void saveData ()
        {
            if (!enabled) return;
            _logger.warn("writing state...");

            // Both blobs are serialized with IsoDateTimeConverter, the same converter
            // DataUtil.readJson uses when reading them back.
            string data = JsonConvert.SerializeObject(
                new AppDataTO(),
                new IsoDateTimeConverter());
            app.storage.writeSignedData(_storageId, data);

            string dataSecure = JsonConvert.SerializeObject(
                new SecureDataTO(),
                new IsoDateTimeConverter());
            app.storage.writeSecureData(_storageId, dataSecure);

            // post achievements to the Amazon service
            if (app.gameConfig == GameConfig.AMAZON)
            {
                app.data.achievements.postAllAchievements();
            }
        }

        public void deleteData()
        {
            if (!enabled) return;
            _logger.warn("deleting state...");

            app.storage.deleteData(_storageId);
            app.storage.deleteSecureData(_storageId);
        }

        private void loadBaseData()
        {
            // Returns early if no signed data exists. A null read or a parse failure also returns
            // quietly and leaves the current state untouched.
            if (!app.storage.dataExists(_storageId))
                return;
            string data = app.storage.readSignedData(_storageId);
            if (data == null) return;

            AppDataTO readData = new AppDataTO { appVersion = "0" };
            if (!DataUtil.readJson<AppDataTO>(data, out readData))
                return;

            string oldAppVersion = readData.appVersion;
            // Recorded even when the version matches. For example, a saved "1.2.3" becomes 1.23
            // through getVersionNum.
            appData.lastInstalledVersion = DataUtil.getVersionNum(oldAppVersion);
            // Any saved version other than "1.2.3" counts as an update, whether it is older or
            // newer, and that flag is passed on to apply.
            bool isUpdated = oldAppVersion != "1.2.3";
            if (isUpdated)
            {
                _logger.infoFormat("application is updated from {0} to {1}", 
                                     oldAppVersion, "1.2.3");
            }
            else
            {
                _logger.infoFormat("saved app version: {0}", 
                                    oldAppVersion);
            }

            readData.apply(isUpdated);
        }

        private void loadSecureData()
        {
            // There is no existence check here; a null read simply skips the secure state.
            string data = app.storage.readSecureData(_storageId);
            if (data == null) return;

            SecureDataTO readData;
            if (!DataUtil.readJson<SecureDataTO>(data, out readData))
                return;

            readData.apply();
        }
    }
}
