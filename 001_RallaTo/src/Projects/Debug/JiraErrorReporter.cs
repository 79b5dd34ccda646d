/*
 * Builds the ticket request for a Jira-style REST issue endpoint. The JSON body holds the project,
 * the summary, the description, the issue type, the priority and the assignee. Credentials are
 * sent as an HTTP Basic Authorization header.
 */
using System;
using RallaTo.Common.Utils;
using RestSharp;

namespace RallaTo.Projects.Debug
{
	public class JiraErrorReporter: ErrorReporterBase
	{
		public JiraErrorReporter()
		{
		}

		protected override IRestRequest getRequest(string summary, string description)
		{
			// Summaries longer than 255 characters are cut to their first 255 characters.
			if (summary.Length > 255) summary = summary.Substring(0, 255);

			var bodyData = new
			{
				fields = new
				{
					project = new { id = projectId },
					summary = summary,
					description = "{noformat}\n" + description + "\n{noformat}",
					issuetype = new { name = "Bug" },
					priority = new { name = "Critical" },
					assignee = new { name = assigneeId }
				}
			};
			// Relative path, resolved against serviceUrl by the client in the base class.
			var request = new RestRequest("/issue/", Method.POST);
			request.RequestFormat = DataFormat.Json;
			request.AddBody(bodyData);
			request.AddHeader("Authorization", getAuthHeader());
			return request;
		}

		private string getAuthHeader()
		{
			// Basic scheme: the UTF-8 bytes of "username:password" are Base64-encoded and prefixed
			// with "Basic ".
			var credentials = string.Format("{0}:{1}", username, password);
			string encoded = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(credentials));
			return string.Format("Basic {0}", encoded);
		}
	}
}
