/*
 * Tests the three connectivity checks against a local HttpListener, the live DNS and this
 * machine's adapters. freePort picks an unused loopback port, serve answers requests on a
 * background task until the listener closes, and the web test reads the expected results off those
 * three paths. The DNS and adapter tests depend on the machine's real network, so their outcome
 * follows the host they run on.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using RegistrationMessageManager;
using Xunit;

namespace RegistrationMessageManager.Tests
{
	public class ToolsInetTests
	{
		private static int freePort()
		{
			// Port 0 makes the system choose an unused port, which is read back from the endpoint
			// and then released for the HttpListener to bind.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint) probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}


		/// <summary>
		/// Serves /ok with a length, /chunked without one, and 404 for anything else.
		/// </summary>
		private static void serve(HttpListener listener)
		{
			while (listener.IsListening) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				} catch (HttpListenerException) {
					return;
				}
				byte[] body = new byte[] {1, 2, 3};
				if (context.Request.Url.AbsolutePath == "/ok") {
					context.Response.ContentLength64 = body.Length;
				} else if (context.Request.Url.AbsolutePath == "/chunked") {
					// SendChunked sends the body with no Content-Length header, which the test
					// expects IsWebResourceAvailable to reject even with status 200.
					context.Response.SendChunked = true;
				} else {
					context.Response.StatusCode = 404;
					body = new byte[0];
				}
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}


		[Fact]
		public void WebResourceNeedsStatusOkWithALength()
		{
			String prefix = "http://127.0.0.1:" + freePort() + "/";
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			Task.Run(() => serve(listener));

			try {
				Assert.True(ToolsInet.IsWebResourceAvailable(new Uri(prefix + "ok")));
				Assert.False(ToolsInet.IsWebResourceAvailable(new Uri(prefix + "chunked")));
				Assert.False(ToolsInet.IsWebResourceAvailable(new Uri(prefix + "missing")));
			} finally {
				listener.Close();
			}

			// After Close nothing listens on a fresh free port, so the request should fail and the
			// check return false rather than throw.
			Assert.False(ToolsInet.IsWebResourceAvailable(new Uri("http://127.0.0.1:" + freePort() + "/ok")));
		}


		[Fact]
		public void WebResourceRejectsBadArguments()
		{
			Assert.Throws<ArgumentNullException>(() => ToolsInet.IsWebResourceAvailable(null));
			Assert.Throws<ArgumentException>(() => ToolsInet.IsWebResourceAvailable(new Uri("ftp://127.0.0.1/file")));
		}


		[Fact]
		public void InternetIsAvailableWhenAListedHostResolves()
		{
			String[] hostNames = new String[] {"www.vendor-one.example", "www.vendor-two.example", "www.google.com"};
			bool resolves = hostNames.Any(host => {
				try {
					return Dns.GetHostEntry(host).AddressList.Length > 0;
				} catch (SocketException) {
					return false;
				}
			});

			Assert.Equal(resolves, ToolsInet.IsInternetAvailable());
		}


		[Fact]
		public void NetworkAdapterIsConnected()
		{
			Assert.True(ToolsInet.IsNetworkAdapterAvailable());
		}
	}
}
