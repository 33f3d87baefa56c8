// Stand-in for the game's servers and the web services it asks (address echo, IP location, update,
// config and more-games files). Not the real services: a small HTTP proxy on 127.0.0.1 that answers every
// URL from its own data (www/<host>/<path>) and the request. The standard proxy setting points the game at it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class StandInServer
{
	static TcpListener listener;
	public static string DataFolder = Path.Combine(AppContext.BaseDirectory, "Server", "www");
	/// <summary>Every URL asked, for the host to see.</summary>
	public static readonly List<string> Requests = new List<string>();
	/// <summary>Its small table: address prefix to country code ("" = any other address).</summary>
	public static readonly Dictionary<string, (string country, string code)> Countries = new Dictionary<string, (string, string)>
	{
		["127."] = ("China", "CN"), ["10."] = ("China", "CN"), ["192.168."] = ("Japan", "JP"), [""] = ("United States", "US"),
	};

	public static int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

	/// <summary>Starts the server (once) and sets the proxy setting to it: http_proxy for new processes, and the
	/// defaults that HttpClient and HttpWebRequest read in this one.</summary>
	public static void Start()
	{
		if (listener == null)
		{
			listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			new Thread(Accept) { IsBackground = true }.Start();
		}
		UseProxy("http://127.0.0.1:" + Port);
	}

	/// <summary>Points the proxy setting at a closed local port: every request fails as it would offline.</summary>
	public static void Offline() => UseProxy("http://127.0.0.1:9");

	static void UseProxy(string url)
	{
		Environment.SetEnvironmentVariable("http_proxy", url);
		HttpClient.DefaultProxy = new WebProxy(url);
		WebRequest.DefaultWebProxy = new WebProxy(url);
	}

	static void Accept()
	{
		while (true)
		{
			TcpClient client;
			try { client = listener.AcceptTcpClient(); } catch (Exception) { return; }
			_ = Serve(client);
		}
	}

	// Asynchronous, so that no pool thread waits on a connection.
	static async Task Serve(TcpClient client)
	{
		using (client)
		using (var stream = client.GetStream())
		{
			try
			{
				var reader = new StreamReader(stream, Encoding.ASCII);
				string first = await reader.ReadLineAsync();
				string line;
				while (!string.IsNullOrEmpty(line = await reader.ReadLineAsync())) { }
				if (first == null) return;
				var uri = new Uri(first.Split(' ')[1]);
				lock (Requests) Requests.Add(uri.ToString());
				string caller = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
				var (status, body) = Answer(uri, caller);
				var head = $"HTTP/1.1 {status}\r\nContent-Length: {body.Length}\r\nDate: {DateTime.UtcNow:R}\r\nConnection: close\r\n\r\n";
				var h = Encoding.ASCII.GetBytes(head);
				await stream.WriteAsync(h, 0, h.Length);
				await stream.WriteAsync(body, 0, body.Length);
			}
			catch (Exception) { }
		}
	}

	static (string, byte[]) Answer(Uri uri, string caller)
	{
		string path = uri.AbsolutePath;
		if (uri.Host == "icanhazip.com") return ("200 OK", Encoding.UTF8.GetBytes(caller + "\n"));
		if (uri.Host == "ip-api.com" && path.StartsWith("/xml/"))
		{
			string ip = path.Substring(5).Trim();
			var c = Countries.Where(p => p.Key != "" && ip.StartsWith(p.Key)).Select(p => p.Value).DefaultIfEmpty(Countries[""]).First();
			return ("200 OK", Encoding.UTF8.GetBytes($"<?xml version=\"1.0\" encoding=\"UTF-8\"?><query><status>success</status><country>{c.country}</country><countryCode>{c.code}</countryCode><query>{ip}</query></query>"));
		}
		string file = Path.Combine(DataFolder, uri.Host, path.TrimStart('/'));
		if (path.EndsWith("/") || path == "") file = Path.Combine(file, "index.html");
		if (File.Exists(file)) return ("200 OK", File.ReadAllBytes(file));
		return ("404 Not Found", new byte[0]);
	}
}
