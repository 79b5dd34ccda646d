/*
 * Keeps a process-wide, ordered list of loaded resource bundles and answers resource lookups by
 * asking each bundle in turn. Bundle loading goes through performAction. It runs the work on a
 * BackgroundWorker when asyncLoading is set and inline otherwise, and in both cases passes the
 * completion callback to Stage.addEvent. Only one such action may be pending at a time; isBusy
 * reports it, and onWorkerComplete clears it before the caller's callback runs. Removal happens
 * synchronously on the calling thread. Paths are resolved against contentRoot after optional
 * prefix rewriting through pathMapHints.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RallaTo.Common.Logging;
using RallaTo.Common.Utils;
using RallaTo.Platforms;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System.Xml.Linq;
using System.IO;

using RallaTo.Display;

using RallaTo.Motion;
using RallaTo.Common.Interfaces;

using System.ComponentModel;

namespace RallaTo.Engine.Resources
{
    public class ResourceManager
    {
        private static readonly Logger _logger = Logger.create<ResourceManager>();
        private static readonly ResourceProfiler _profiler = new ResourceProfiler();

        /// <summary>
        /// Locked when adding and when snapshotting for lookups, because internalAdd may run on the
        /// background worker thread.
        /// </summary>
        private static readonly List<ResourceBundle> _currentBundles = new List<ResourceBundle>();
        private static readonly ReadOnlyCollection<ResourceBundle> _currentBundlesView
            = new ReadOnlyCollection<ResourceBundle>(_currentBundles);


        public static string contentRoot = ".";
        public static string bundlesRoot = "graphics";

        public static string textureFileExt;
        public static Dictionary<string, string> pathMapHints = new Dictionary<string, string>();
        public static bool asyncLoading = true;
        public static bool cacheDescriptions = false;

        public static bool soundsEnabled = true;
        public static bool musicEnabled = true;
		public static bool useHighDefTextures {
			get { return _useHighDefTextures; }
			set {
				_useHighDefTextures = value;
				_logger.infoFormat("useHighDefTextures: {0}", _useHighDefTextures);
			}
		}

		static ResourceManager() {
            // Platform values are read once, when the class is first used; desktop builds load
            // inline, and other platforms load on a background worker.
            textureFileExt = AppPlatform.instance.textureExt;
            asyncLoading = !AppPlatform.instance.isDesktop;
		}

        private static bool _useHighDefTextures = false;

		private static BackgroundWorker _worker;

		
		
        public static string getFullPath(string resourcePath)
        {
            // check hints
            foreach (var hint in pathMapHints) {
                if (resourcePath.StartsWith(hint.Key, StringComparison.OrdinalIgnoreCase)) {
                    resourcePath = resourcePath.Replace(hint.Key, hint.Value);
                    break;
                }
            }
            
            return Path.Combine(contentRoot, resourcePath);
        }

        public static string getLocalPath(string resourcePath)
        {
            // A rooted path loses the absolute content root plus the separator after it, so with
            // root "/app/content" the path "/app/content/a/b.png" becomes "a/b.png"; relative
            // paths pass through unchanged.
            return Path.IsPathRooted(resourcePath)
                ? resourcePath.Substring(Path.GetFullPath(contentRoot).Length + 1)
                : resourcePath;
        }

        /// <summary>
        /// Turns an absolute asset path, which must start with the absolute content root, back into
        /// a bundle key. "/app/content/graphics/hero#run$hd.png" loses the root, the extension and
        /// everything from the first '$', giving "graphics/hero#run". Backslashes become slashes,
        /// then every "#word" tag anywhere in the path is removed, leaving "graphics/hero".
        /// </summary>
        public static string getResourcePath(string fullPath)
        {
            string contentRootPath = Path.GetFullPath(contentRoot);
            string localPath = fullPath.Substring(contentRootPath.Length + 1);
            
            string dir = Path.GetDirectoryName(localPath);
            string baseName = Path.GetFileNameWithoutExtension(localPath).Split('$')[0];
            
            string resourcePath = Path.Combine(dir, baseName).Replace('\\', '/');
            
            resourcePath = System.Text.RegularExpressions.Regex.Replace(resourcePath, @"#\w+", string.Empty);
            return resourcePath;
        }

		public static IResource getResource(string resourcePath) {
            return getResource<IResource>(resourcePath);
		}

		public static T getResource<T>(string resourcePath) where T: class, IResource {
			// Copying under the lock lets the loop run while a worker thread is adding bundles.
			ResourceBundle[] bundles;
			lock (_currentBundles)
				bundles = _currentBundles.ToArray();
			// Bundles are searched in the order they were added, so the first bundle holding the
			// path wins; the cast throws if that resource is not a T, and null is returned when no
			// bundle has it.
			foreach (var bundle in bundles)
			{
				IResource resource = bundle.getResource(resourcePath);
				
				if (resource != null)
                    return (T)resource;
			}
			
			return null;
		}

		public static void useBundles(ResourceBundle[] bundlesToUse, Action onComplete)
		{
            var bundlesToUseNames = bundlesToUse.Select(it=>it.name);
            _logger.infoFormat("using: {0}", String.Join(", ", bundlesToUseNames));
			
			// Persistent bundles stay even when absent from bundlesToUse; the others are unloaded
			// right away on the calling thread, before any loading starts.
			var bundlesToRemove = _currentBundles.Where(it=> !bundlesToUse.Contains(it) && !it.persistent).ToList();
			bundlesToRemove.ForEach(internalRemove);
		    Stage.collectMemory("bundles unloaded");

            // Take only those bundles that don't exist yet!
		    var bundlesToAdd = bundlesToUse.Where(it => !_currentBundles.Contains(it)).ToArray();
		    // bundlesToAdd was materialized before the action is queued, so bundles that are
		    // already current are not loaded again.
		    performAction(()=>addBundlesAction(bundlesToAdd), onComplete);
		}

	    public static void addBundle(ResourceBundle bundle, Action onComplete)
	    {
            addBundles(ArrayUtil.asArray(bundle), onComplete);
	    }

		/// <summary>
		/// Unlike useBundles, nothing is filtered here: a bundle already in the list is added a
		/// second time and loaded again.
		/// </summary>
		public static void addBundles(ResourceBundle[] bundles, Action onComplete) {
		    var bundlesToAddNames = bundles.Select(it => it.name);
            _logger.infoFormat("adding: {0}", String.Join(", ", bundlesToAddNames));

            performAction(()=>addBundlesAction(bundles), onComplete);
		}


		private static void addBundlesAction(ResourceBundle[] bundles) {
			foreach (ResourceBundle bundle in bundles) 
				internalAdd(bundle);
		}

		internal static void checkMemoryWarning()
		{
			// The flag is reset after collecting, so one warning triggers one collection.
			if (MonoGamePatching.isMemoryWarningReceived)
			{
				Stage.collectMemory("memory warning");
				MonoGamePatching.isMemoryWarningReceived = false;
			}
		}
		
		private static void internalAdd(ResourceBundle bundle) {
		    _logger.debugFormat("loading {0}", bundle.name);
			// The bundle enters the list before load runs, and isLoaded is set only once load
			// returns.
			lock (_currentBundles)
				_currentBundles.Add(bundle);
			bundle.load();
			bundle.isLoaded = true;
			
			checkMemoryWarning();
		}

		public static void removeAllBundles()
		{
			// Copied to an array because each removal changes _currentBundles.
			removeBundles(_currentBundles.ToArray());
		}
		
		public static void removeBundles(ResourceBundle[] bundles)
		{
			foreach (ResourceBundle bundle in bundles)
				removeBundle(bundle);
		}
		
		public static void removeBundle(ResourceBundle bundle)
		{
			// Bundles not in the list are ignored, so a second removal of the same bundle does
			// nothing.
			if (_currentBundles.Contains(bundle))
				internalRemove(bundle);
		}

		private static void internalRemove(ResourceBundle bundle)
		{
		    _logger.debugFormat("unloading {0}", bundle.name);
			_currentBundles.Remove(bundle);
			bundle.unload();
			bundle.isLoaded = false;
		}
		
		/// <summary>
		/// True from the start of an asynchronous action until its completion runs on the stage;
		/// the inline path never sets _worker, so isBusy stays false there.
		/// </summary>
		public static bool isBusy
		{
			get { return _worker != null; }
		}

		
		private static void performAction(Action action, Action onComplete)
		{
			// A second load requested while one is pending throws instead of waiting in a queue.
			if (_worker != null)
				throw new Exception("Another background task is active");

			// desktop fallback
			if (!asyncLoading)
			{
				// Even on the inline path, the completion callback is deferred through
				// Stage.addEvent rather than called here.
				action();
				Stage.addEvent(()=>onWorkerComplete(onComplete));
				return;
			}

            _worker = new BackgroundWorker();
			_worker.DoWork += (s, args) => action();
			// On success, completion is scheduled on the stage and the captured callback is
			// dropped after it runs; on failure, the worker's inner exception, or its error when
			// there is none, is rethrown from this handler.
			_worker.RunWorkerCompleted += (s, e) => {
                if (e.Error == null)
                    Stage.addEvent(() => { onWorkerComplete(onComplete); onComplete = null; });
                else
                    throw e.Error.InnerException ?? e.Error;
			};
			
			_worker.RunWorkerAsync ();
		}

        private static void onWorkerComplete(Action onComplete)
        {
            var bundlesToAddNames = _currentBundles.Select(it => it.name);
            _logger.infoFormat("used: {0}", String.Join(", ", bundlesToAddNames));

            // _worker is cleared before onComplete so that the callback may start another action
            // without hitting the busy check in performAction.
            _worker = null;

            Stage.collectMemory("bundles loaded");
            onComplete();
        }
		
		public static void dispose()
		{
		    // Removes from the front until the list is empty, persistent bundles included.
		    while (_currentBundles.Count > 0)
		        internalRemove(_currentBundles[0]);
		}

        /// <summary>
        /// A live read-only view that reflects later adds and removals.
        /// </summary>
        public static ReadOnlyCollection<ResourceBundle> currentBundles { get { return _currentBundlesView; } }

        public static ResourceProfiler profiler
        {
            get { return _profiler; }
        }
    }
}
