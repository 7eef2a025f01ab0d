// Stand-in for the two servers that the uploader talks to, which can't be had here: the account
// service that SettingData.checkEGID asks (GET .../api/getegid.jsp?mail_addr=...&password=...),
// and the storage server that PostFile posts to (POST http://<proxy>:8080/<node>/<folder>/,
// multipart/form-data with the field "File", Basic authentication). One HttpListener takes both,
// also when the uploader sends them to it as its HTTP proxy (http_proxy=http://127.0.0.1:PORT).
//   mono StorageServer.exe PORT FOLDER MAIL:PASSWORD:NODE ...
// Uploaded files are stored as FOLDER/<node>/<folder...>/<file name>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace StorageServer
{
	public class Server
	{
		private static readonly byte[] headerEnd = Encoding.ASCII.GetBytes("\r\n\r\n");

		private readonly HttpListener listener = new HttpListener();
		private readonly string folder;
		/// <summary>
		/// MAIL:PASSWORD:NODE split into its three parts, by node.
		/// </summary>
		private readonly Dictionary<string, string[]> accounts = new Dictionary<string, string[]>();

		public Server(int port, string folder, IEnumerable<string> accounts)
		{
			this.folder = folder;
			foreach (string account in accounts)
			{
				string[] parts = account.Split(':');
				this.accounts[parts[2]] = parts;
			}
			listener.Prefixes.Add("http://*:" + port + "/");
		}

		public static void Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.Error.WriteLine("usage: StorageServer PORT FOLDER MAIL:PASSWORD:NODE ...");
				Environment.Exit(2);
			}
			new Server(int.Parse(args[0]), args[1], args.Skip(2)).Start();
			Console.WriteLine("Account service and storage server on port " + args[0] + ", storing into " + args[1]);
			Thread.Sleep(Timeout.Infinite);
		}

		public void Start()
		{
			listener.Start();
			Thread thread = new Thread(serve);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		private void serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					answer(context);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(context.Request.Url + ": " + e.Message);
					context.Response.Abort();
				}
			}
		}

		private void answer(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			byte[] body;
			using (MemoryStream read = new MemoryStream())
			{
				request.InputStream.CopyTo(read);
				body = read.ToArray();
			}
			string text = "";
			int status = 200;
			if (request.Url.AbsolutePath.EndsWith("/api/getegid.jsp"))
			{
				text = findAccount(request.QueryString["mail_addr"], request.QueryString["password"]);
			}
			else
			{
				status = store(request, body);
			}
			Console.WriteLine(request.HttpMethod + " " + request.Url.AbsolutePath + " -> " + status);
			byte[] bytes = Encoding.ASCII.GetBytes(text);
			context.Response.StatusCode = status;
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		private string findAccount(string mail, string password)
		{
			foreach (KeyValuePair<string, string[]> account in accounts)
			{
				if (account.Value[0] == mail && account.Value[1] == password)
				{
					return "snhost=" + account.Key + "\nproxy=" + Dns.GetHostName() + "\n";
				}
			}
			return "";
		}

		private int store(HttpListenerRequest request, byte[] body)
		{
			string[] path = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
			string[] account;
			if (!accounts.TryGetValue(path[0], out account))
			{
				return 404;
			}
			string expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(account[0] + ":" + account[1]));
			if (request.Headers["Authorization"] != expected)
			{
				return 401;
			}
			string fileName;
			byte[] content;
			if (!findFilePart(request.ContentType, body, out fileName, out content))
			{
				return 400;
			}
			string directory = Path.Combine(folder, Path.Combine(path));
			Directory.CreateDirectory(directory);
			File.WriteAllBytes(Path.Combine(directory, Path.GetFileName(fileName)), content);
			return 200;
		}

		/// <summary>
		/// Finds the multipart/form-data part named "File": its file name and its bytes.
		/// </summary>
		private static bool findFilePart(string contentType, byte[] body, out string fileName, out byte[] content)
		{
			fileName = null;
			content = null;
			Match boundary = Regex.Match(contentType ?? "", "boundary=\"?([^\";]+)");
			if (!boundary.Success)
			{
				return false;
			}
			// Each part follows CRLF--boundary; the body's first boundary has no CRLF before it.
			byte[] delimiter = Encoding.ASCII.GetBytes("\r\n--" + boundary.Groups[1].Value);
			byte[] data = Encoding.ASCII.GetBytes("\r\n").Concat(body).ToArray();
			int part = indexOf(data, delimiter, 0);
			while (part >= 0)
			{
				int headers = indexOf(data, headerEnd, part);
				int next = headers < 0 ? -1 : indexOf(data, delimiter, headers);
				if (next < 0)
				{
					return false;
				}
				Match name = Regex.Match(Encoding.UTF8.GetString(data, part, headers - part), "name=\"File\"; filename=\"([^\"]*)\"");
				if (name.Success)
				{
					fileName = name.Groups[1].Value;
					int start = headers + headerEnd.Length;
					content = new byte[next - start];
					Buffer.BlockCopy(data, start, content, 0, content.Length);
					return true;
				}
				part = next;
			}
			return false;
		}

		private static int indexOf(byte[] data, byte[] pattern, int from)
		{
			for (int i = from; i <= data.Length - pattern.Length; i++)
			{
				int j = 0;
				while (j < pattern.Length && data[i + j] == pattern[j])
				{
					j++;
				}
				if (j == pattern.Length)
				{
					return i;
				}
			}
			return -1;
		}
	}
}
