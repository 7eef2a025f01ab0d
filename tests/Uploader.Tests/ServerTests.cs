/*
 * Tests that start a Server on a free loopback port and make it the default HTTP proxy, so
 * requests to the storage host reach it. The constructor starts the server with account entries of
 * mail, password and node, and Dispose undoes all of this. The tests check the account check in
 * SettingData and uploads through PostFile, reading results from TopMenu's static fields.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Midarex.LanmeDor.WindowsMobile.scooop;
using MisaNex;
using StorageServer;
using Xunit;

namespace Uploader.Tests
{
	/// <summary>
	/// The account check and the uploads, against the stand-in server reached as the HTTP proxy.
	/// </summary>
	public class ServerTests : IDisposable
	{
		private const string Storage = "http://storage.example:8080/";
		private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly IWebProxy proxy = WebRequest.DefaultWebProxy;
		private readonly Server server;

		public ServerTests()
		{
			// Port 0 lets the system pick a free port; the probe is stopped so the server can bind
			// that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			server = new Server(port, folder, new[] { "user@example.com:secret:node1", "other@example.com:p+w&x=1:node2" });
			server.Start();
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
		}

		public void Dispose()
		{
			// The proxy is restored before the server stops, so later requests are not sent to a
			// closed port.
			WebRequest.DefaultWebProxy = proxy;
			server.Stop();
			if (Directory.Exists(folder))
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void AccountCheckSetsNodeAndProxyOnlyForTheRightPassword()
		{
			SettingData setting = new SettingData();
			setting.mailaddr = "user@example.com";
			setting.password = "secret";
			Assert.True(setting.checkEGID());
			Assert.Equal("node1", setting.node);
			Assert.Equal(Dns.GetHostName(), setting.proxyaddr);

			setting.password = "wrong";
			Assert.False(setting.checkEGID());
			Assert.Equal("", setting.node);

			setting.mailaddr = "other@example.com";
			// This password's +, & and = characters must reach the server unchanged for the check
			// to pass.
			setting.password = "p+w&x=1";
			Assert.True(setting.checkEGID());
			Assert.Equal("node2", setting.node);

			// Out of reach: the error is shown, and the stored node and proxy stay.
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 1);
			// The timer closes the newest open form, so the error message box shown when the
			// server is out of reach does not block checkEGID.
			Timer ok = new Timer();
			ok.Tick += delegate { Application.OpenForms[Application.OpenForms.Count - 1].Close(); };
			ok.Start();
			Assert.False(setting.checkEGID());
			ok.Dispose();
			Assert.Equal("node2", setting.node);
			Assert.Equal(Dns.GetHostName(), setting.proxyaddr);
		}

		[Fact]
		public void PostedFileIsStoredByteForByte()
		{
			byte[] bytes = new byte[10000];
			new Random(1).NextBytes(bytes);
			string file = Path.Combine(Path.GetTempPath(), "posted.jpg");
			File.WriteAllBytes(file, bytes);

			new PostFile(file, Storage + "node1/MyStorage/photos/", "user@example.com", "secret").outFile();
			File.Delete(file);

			// signal_error and lastError are static, so each assertion reads the result of the
			// most recent upload.
			Assert.False(TopMenu.signal_error);
			Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(folder, "node1", "MyStorage", "photos", "posted.jpg")));
		}

		[Fact]
		public void RefusedUploadsReachLastError()
		{
			string file = Path.Combine(Path.GetTempPath(), "refused.jpg");
			File.WriteAllBytes(file, new byte[100]);

			new PostFile(file, Storage + "node1/MyStorage/", "user@example.com", "changed").outFile();
			Assert.True(TopMenu.signal_error);
			Assert.Equal(HttpStatusCode.Unauthorized, TopMenu.lastError);

			// node9 is in no account entry, so the server answers NotFound.
			new PostFile(file, Storage + "node9/MyStorage/", "user@example.com", "secret").outFile();
			Assert.True(TopMenu.signal_error);
			Assert.Equal(HttpStatusCode.NotFound, TopMenu.lastError);
			File.Delete(file);
			// Neither refused upload may create the storage folder.
			Assert.False(Directory.Exists(folder));
		}
	}
}
