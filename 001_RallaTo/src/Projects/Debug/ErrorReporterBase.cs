/*
 * Sends crash reports and data dumps as tickets to an HTTP service, with the request body supplied
 * by a subclass through getRequest. sendDump and sendException build a summary from the app
 * version and device name and then go through sendTicket. sendTicket shows a "Sending ticket..."
 * alert and runs the request synchronously or asynchronously depending on async. Both paths turn
 * the response or any exception into a message shown in a debug alert. _title holds the caption of
 * the current send and is shared by every alert that send shows.
 */
using System;
using RallaTo.Common.Logging;
using RallaTo.Common.Utils;
using RallaTo.Platforms;
using RestSharp;

namespace RallaTo.Projects.Debug
{
	public abstract class ErrorReporterBase
	{
		private static readonly Logger _logger = Logger.create<ErrorReporterBase>();

		public string serviceUrl = string.Empty;
		public string username = string.Empty;
		public string password = string.Empty;
		public string projectId = string.Empty;
		public string assigneeId = string.Empty;
		public string logDir;
		public bool async = true;

		private string _title = string.Empty;

		protected ErrorReporterBase()
		{
		}

		public void sendDump(string dumpData)
		{
			var summary = string.Format("{0}, {1}: location dump", AppInfo.version, getSender());
			sendTicket(summary, dumpData, "Dumping data:");
		}

		public void sendException(Exception e, string log = "")
		{
			string description = ErrorHandler.getErrorText(e, log);
			// Hashes the message and stack trace so that repeats of the same error get the same
			// key in their ticket summaries.
			string errorKey = CryptoUtil.md5String(e.Message + e.StackTrace);
			var summary = string.Format("{0}, {1}: {2} [{3}]", AppInfo.version, getSender(), e.Message, errorKey);
			sendTicket(summary, description, "Exception: " + e.Message);
		}

		protected abstract IRestRequest getRequest(string summary, string description);

		private void sendTicket(string summary, string description, string messageCaption)
		{
			// Set before the first alert, so both the progress message and the final result use
			// this send's caption.
			_title = messageCaption;

			showMessage("Sending ticket...");

			IRestRequest request = getRequest(summary, description);
			if (async) sendAsync(request);
			else sendSync(request);
		}

		private void sendAsync(IRestRequest request)
		{
			try
			{
				var client = new RestClient(serviceUrl);
				// The catch covers creating the client and starting the request; the result is
				// reported later from this callback.
				client.ExecuteAsync(request, response =>
				{
					showDialog(handleResponse(response));
				});
			}
			catch (Exception e)
			{
				showDialog(e.Message);
			}
		}

		private void sendSync(IRestRequest request)
		{
			try
			{
				var client = new RestClient(serviceUrl);
				var response = client.Execute(request);
				showDialog(handleResponse(response));
			}
			catch (Exception e)
			{
				showDialog(e.Message);
			}
		}

		private string handleResponse(IRestResponse response)
		{
			var statusCode = (int)response.StatusCode;
			// HTTP status is checked first, so any code outside 200–299, including 0, reports an
			// error whatever ResponseStatus says. Example: 404 gives "resource not found" and 500
			// gives the response body.
			if (statusCode < 200 || statusCode > 299)
			{
				return statusCode == 404 ? "Error: resource not found" : "Error: " + response.Content;
			}
			
			// Reached only for a 2xx status; only Completed counts as success.
			switch (response.ResponseStatus)
			{
				case ResponseStatus.None:
					return "Error: StatusNone";
				case ResponseStatus.Completed:
					return "Ticket submitted successfully";
				case ResponseStatus.Error:
					return "Error: " + response.ErrorMessage;
				case ResponseStatus.TimedOut:
					return "Error: TimedOut";
				case ResponseStatus.Aborted:
					return "Error: Aborted";
				default:
					return "Error: Unknown";
			}
		}

		private string getSender()
		{
			return AppPlatform.instance.getDeviceName();
		}

		private void showDialog(string message)
		{
			_logger.warn(message);
			AppPlatform.instance.showDebugAlert(_title, message, true);
		}

		private void showMessage(string message)
		{
			_logger.warn(message);
			AppPlatform.instance.showDebugAlert(_title, message, false);
		}
	}
}
