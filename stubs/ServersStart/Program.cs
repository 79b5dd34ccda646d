// Starts the promo-bonus and error-report stand-ins on 127.0.0.1 at free ports, prints the variables that point the game
// at them, and runs until stopped, printing each bonus granted and each issue filed.
using System;
using System.Linq;
using System.Threading;
using Stubs.Servers;

namespace Stubs.ServersStart
{
	public static class Program
	{
		private const string USER = "tester";
		private const string PASSWORD = "secret";
		private const string PROJECT = "10001";

		public static void Main()
		{
			using (var promo = new PromoServer())
			using (var errors = new ErrorReportServer(USER, PASSWORD, PROJECT))
			{
				Console.WriteLine("export LIGHTOMANIA_PROMO_URL=" + promo.url);
				Console.WriteLine("export LIGHTOMANIA_ERROR_REPORT_URL=" + errors.url);
				Console.WriteLine("export LIGHTOMANIA_ERROR_REPORT_USER=" + USER);
				Console.WriteLine("export LIGHTOMANIA_ERROR_REPORT_PASSWORD=" + PASSWORD);
				Console.WriteLine("export LIGHTOMANIA_ERROR_REPORT_PROJECT=" + PROJECT);
				Console.WriteLine("export LIGHTOMANIA_ERROR_REPORT_ASSIGNEE=" + USER);
				Console.WriteLine("# serving until stopped (Ctrl+C)");
				int granted = 0, filed = 0;
				while (true)
				{
					Thread.Sleep(200);
					lock (promo)
						foreach (var claim in promo.granted.Skip(granted))
							Console.WriteLine("# promo bonus granted: " + claim);
					granted = promo.granted.Count;
					lock (errors)
						foreach (var issue in errors.issues.Skip(filed))
							Console.WriteLine("# error report filed: " + issue.key + " " + issue.summary);
					filed = errors.issues.Count;
				}
			}
		}
	}
}
