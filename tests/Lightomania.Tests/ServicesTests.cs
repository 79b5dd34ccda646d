/*
 * Tests the promo campaign claim and the error-report dump against servers in the test process,
 * reached through environment variables. Each test sets the variables, triggers the service on the
 * game thread, waits until the server or the stored data shows the result, and clears the
 * variables in finally so later tests run with them unset. The constructor starts the shared
 * program and hides its screen at once; there is no Dispose.
 */
using System;
using Lightomania.Services;
using RallaTo.Platforms;
using Stubs.Servers;
using Xunit;

namespace Lightomania.Tests {
	/// <summary>
	/// The program's servers, reached through environment variables, on their loopback stand-ins.
	/// </summary>
	[Collection("Program")]
	public class ServicesTests {
		public ServicesTests() {
			StartTests.startProgram();
			StartTests.showProgram(false);
		}

		[Fact]
		public void promoClaimGoesToTheServerOfTheVariableOnceAndNowhereWhenItIsUnset() {
			using (var server = new PromoServer()) {
				var storage = PersistenceProvider.instance;
				// Any stored claim result is cleared first, so the service is free to claim again.
				storage.deleteData(CampaignService.DATA_ID);
				try {
					// With the variable unset, nothing reaches the server and no result is stored
					// after 20 ticks.
					Environment.SetEnvironmentVariable(CampaignService.SERVER_URL_VARIABLE, null);
					TestHost.run(() => Application.instance.campaignService.initialize());
					TestHost.waitTicks(20);
					Assert.Equal(0, server.requestCount);
					Assert.False(storage.dataExists(CampaignService.DATA_ID));

					Environment.SetEnvironmentVariable(CampaignService.SERVER_URL_VARIABLE, server.url);
					TestHost.run(() => Application.instance.campaignService.initialize());
					// The claim finishes when the service stores its result.
					ScreensTests.waitFor(() => storage.dataExists(CampaignService.DATA_ID));
					Assert.Equal("ok", storage.readData(CampaignService.DATA_ID));
					// The server must have granted a key made of the app id joined to this
					// device's uid.
					Assert.Contains("com.cyvotix.lightomaniahd/" + AppPlatform.instance.deviceUid, server.granted);

					// the stored "ok" ends the claims
					TestHost.run(() => Application.instance.campaignService.initialize());
					TestHost.waitTicks(20);
					// The request count stays at 1 after initializing again.
					Assert.Equal(1, server.requestCount);
				} finally {
					Environment.SetEnvironmentVariable(CampaignService.SERVER_URL_VARIABLE, null);
					storage.deleteData(CampaignService.DATA_ID);
				}
			}
		}

		[Fact]
		public void aDumpIsFiledOnTheErrorReportServerOfTheVariables() {
			// The server is built with the same user, password and project that the variables
			// below pass to the service.
			using (var server = new ErrorReportServer("tester", "secret", "10001")) {
				var names = new[] { "URL", "USER", "PASSWORD", "PROJECT" };
				var values = new[] { server.url, "tester", "secret", "10001" };
				try {
					for (int i = 0; i < names.Length; i++)
						Environment.SetEnvironmentVariable("LIGHTOMANIA_ERROR_REPORT_" + names[i], values[i]);
					TestHost.run(() => Application.instance.errorService.dump("lamp at 120,40"));
					ScreensTests.waitFor(() => server.issues.Count > 0);
					// The first filed issue takes the project key followed by "-1".
					Assert.Equal("10001-1", server.issues[0].key);
					Assert.EndsWith(": location dump", server.issues[0].summary);
					// The issue's description carries the dumped text.
					Assert.Contains("lamp at 120,40", server.issues[0].description);
				} finally {
					foreach (var name in names)
						Environment.SetEnvironmentVariable("LIGHTOMANIA_ERROR_REPORT_" + name, null);
				}
			}
		}
	}
}
