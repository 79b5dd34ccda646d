// Stands in for the hosting of the game's outside servers: a plain HTTP listener on 127.0.0.1 at a free port.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.Servers
{
	public abstract class LoopbackServer : IDisposable
	{
		private readonly HttpListener _listener = new HttpListener();

		public string url { get; private set; }
		public int requestCount;

		protected LoopbackServer()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			url = "http://127.0.0.1:" + port;
			_listener.Prefixes.Add(url + "/");
			_listener.Start();
			new Thread(serve) { IsBackground = true }.Start();
		}

		private void serve()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext context;
				try { context = _listener.GetContext(); }
				catch (Exception) { return; }
				Interlocked.Increment(ref requestCount);
				string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
				int status = 200;
				string answer;
				lock (this) answer = handle(context.Request, body, ref status);
				byte[] bytes = Encoding.UTF8.GetBytes(answer);
				context.Response.StatusCode = status;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		protected abstract string handle(HttpListenerRequest request, string body, ref int status);

		public void Dispose()
		{
			_listener.Close();
		}
	}
}
