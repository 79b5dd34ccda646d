// Stands in for the issue tracker that JiraErrorReporter posts error reports to: POST /issue/ with Basic auth files a numbered issue.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.Json;

namespace Stubs.Servers
{
	public class ErrorReportServer : LoopbackServer
	{
		public class Issue
		{
			public string key;
			public string summary;
			public string description;
		}

		private readonly string _authorization;
		private readonly string _projectId;
		public readonly List<Issue> issues = new List<Issue>();

		public ErrorReportServer(string username, string password, string projectId)
		{
			_authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password));
			_projectId = projectId;
		}

		protected override string handle(HttpListenerRequest request, string body, ref int status)
		{
			if (request.HttpMethod != "POST" || request.Url.AbsolutePath.TrimEnd('/') != "/issue")
			{
				status = 404;
				return "{\"errorMessages\":[\"Not found\"]}";
			}
			if (request.Headers["Authorization"] != _authorization)
			{
				status = 401;
				return "{\"errorMessages\":[\"Unauthorized\"]}";
			}
			JsonElement fields;
			try
			{
				fields = JsonDocument.Parse(body).RootElement.GetProperty("fields");
			}
			catch (Exception e) when (e is JsonException || e is KeyNotFoundException || e is InvalidOperationException)
			{
				status = 400;
				return "{\"errorMessages\":[\"fields required\"]}";
			}
			string project = fields.TryGetProperty("project", out var p) && p.TryGetProperty("id", out var id) ? id.GetString() : null;
			string summary = fields.TryGetProperty("summary", out var s) ? s.GetString() : null;
			if (project != _projectId || string.IsNullOrEmpty(summary) || summary.Length > 255)
			{
				status = 400;
				return "{\"errors\":{\"project\":\"valid project and summary required\"}}";
			}
			// Keys are built from the numeric project id here; Jira builds them from the project's
			// key, and its answer also carries a self link.
			var issue = new Issue
			{
				key = project + "-" + (issues.Count + 1),
				summary = summary,
				description = fields.TryGetProperty("description", out var d) ? d.GetString() : null,
			};
			issues.Add(issue);
			status = 201;
			return "{\"id\":\"" + issues.Count + "\",\"key\":\"" + issue.key + "\"}";
		}
	}
}
