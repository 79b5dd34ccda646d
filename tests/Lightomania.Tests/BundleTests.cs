/*
 * Loads every resource bundle that the AppBundles class lists from the game's test content, checks
 * values that game code reads from a few of those resources, and then unloads the bundles again.
 * Reflection collects the public static fields of AppBundles, where each field holds either one
 * bundle or an array of them, and it drops duplicates. The content root points at the test content
 * only while the test runs, and the finally block restores it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Lightomania.Bundles;
using RallaTo.Display;
using RallaTo.Engine.Resources;
using Xunit;

namespace Lightomania.Tests
{
	public class BundleTests
	{
		/// <summary>
		/// Every bundle of AppBundles loads from content/Content through ResourceManager, with what
		/// the callers read from the placeholders, and unloads.
		/// </summary>
		[Fact]
		public void everyAppBundleLoadsAndUnloads()
		{
			// AppBundles is looked up by its full name in the assembly that holds CommonBundle.
			var appBundles = typeof(CommonBundle).Assembly.GetType("Lightomania.Bundles.AppBundles");
			var bundles = new List<ResourceBundle>();
			foreach (var field in appBundles.GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				var value = field.GetValue(null);
				// An array field adds all of its bundles. Any other value is cast to a single
				// bundle, so a field of another type would throw here.
				var list = value as ResourceBundle[] ?? new[] { (ResourceBundle)value };
				// A bundle listed by more than one field is added only once, so addBundles and
				// removeBundles each see it a single time.
				bundles.AddRange(list.Where(it => !bundles.Contains(it)));
			}
			var all = bundles.ToArray();

			TestHost.run(() =>
			{
				string root = ResourceManager.contentRoot;
				ResourceManager.contentRoot = GameDataTests.contentPath();
				try
				{
					// isLoaded is asserted straight after this call, so loading is expected to be
					// finished when addBundles returns.
					ResourceManager.addBundles(all, () => { });
					Assert.All(all, it => Assert.True(it.isLoaded, it.name));

					// what the callers read from the placeholders
					Assert.Equal(3, CommonBundle.icon_lamp.frames.Length);
					Assert.True(CommonBundle.icon_lamp.points.ContainsKey("p_lampBlick"));
					Assert.True(LocBundle.thorn_4.points.ContainsKey("p_socket"));
					Assert.True(LocBundle.loc_formula_back.points.ContainsKey("p_leftWing"));
					Assert.True(new McSoundsSettingsDialog().resource.points.ContainsKey("p_mute_effects_button"));
					Assert.NotNull(MainMenuBundle.button_play.frames[0].texture);
					var router = new MovieClip(LocBundle.mcLaserRouter);
					Assert.IsType<MovieClip>(router["mcArrow7"]);
					Assert.IsType<MovieClip>(router["mcSelectedMark7"]);
					Assert.NotNull(router["mcAvailableMark7"]);
					Assert.IsType<MovieClip>(new MovieClip(CommonBundle.mcVolumeSlider)["btnScroller"]);

					ResourceManager.removeBundles(all);
					Assert.All(all, it => Assert.False(it.isLoaded, it.name));
				}
				finally
				{
					ResourceManager.contentRoot = root;
				}
			});
		}
	}
}
