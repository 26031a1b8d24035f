// Stand-in for the game's server, which can't be had: it answers the game's form posts on loopback,
// in the "<br>"-separated text the client splits.
//   vXtL.php       xcv = game version      -> 1 when it is the version this server was started with, else 99
//   up.php         dvd = device, scr = score (Surrounded table)
//   upBtm.php      the same for the Last Stand table
//                  -> 1, then five rank<br>score pairs around the caller's place, the caller's own score negated
//   testAddAve.php dvd, scr -> keeps the score in a test table, answers 1
// Scores are kept in memory while it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public class GameServer
{
	readonly HttpListener listener = new HttpListener();
	readonly string version;
	readonly Dictionary<string, Dictionary<string, int>> tables = new Dictionary<string, Dictionary<string, int>>();
	readonly List<KeyValuePair<string, int>> testTable = new List<KeyValuePair<string, int>>();

	public int Port { get; private set; }

	public GameServer(int port, string version)
	{
		this.version = version;
		Port = port;
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
	}

	/// <summary>A port on this machine that nothing listens on now.</summary>
	public static int FreePort()
	{
		var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	public void Start()
	{
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop() { listener.Close(); }

	public IReadOnlyList<KeyValuePair<string, int>> TestTable { get { lock (tables) return testTable.ToList(); } }

	void Serve()
	{
		while (listener.IsListening)
		{
			try
			{
				HttpListenerContext context = listener.GetContext();
				string reply;
				lock (tables) reply = Answer(context.Request);
				byte[] body = Encoding.UTF8.GetBytes(reply ?? "");
				context.Response.StatusCode = reply == null ? 404 : 200;
				context.Response.ContentType = "text/html";
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
			catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException || e is IOException)
			{
				if (!listener.IsListening) return;
			}
		}
	}

	static Dictionary<string, string> Form(HttpListenerRequest request)
	{
		string text = new StreamReader(request.InputStream, request.ContentEncoding).ReadToEnd();
		var form = new Dictionary<string, string>();
		foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] kv = pair.Split('=', 2);
			form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
		}
		return form;
	}

	string Answer(HttpListenerRequest request)
	{
		string page = request.Url.AbsolutePath.Substring(request.Url.AbsolutePath.LastIndexOf('/') + 1);
		var form = Form(request);
		string device, field;
		int score;
		switch (page)
		{
			case "vXtL.php":
				return form.TryGetValue("xcv", out field) && field == version ? "1" : "99";
			case "up.php":
			case "upBtm.php":
				if (!form.TryGetValue("dvd", out device) || !form.TryGetValue("scr", out field) || !int.TryParse(field, out score)) return "-1";
				return Ranks(page, device, score);
			case "testAddAve.php":
				if (!form.TryGetValue("dvd", out device) || !form.TryGetValue("scr", out field) || !int.TryParse(field, out score)) return "-1";
				testTable.Add(new KeyValuePair<string, int>(device, score));
				return "1";
			default:
				return null;
		}
	}

	string Ranks(string table, string device, int score)
	{
		Dictionary<string, int> best;
		if (!tables.TryGetValue(table, out best)) tables[table] = best = new Dictionary<string, int>();
		int kept;
		if (!best.TryGetValue(device, out kept) || score > kept) best[device] = score;
		var order = best.OrderByDescending(e => e.Value).ThenBy(e => e.Key, StringComparer.Ordinal).ToList();
		int place = order.FindIndex(e => e.Key == device);
		int first = Math.Max(0, Math.Min(place - 2, order.Count - 5));
		var reply = new StringBuilder("1");
		for (int i = first; i < first + 5; i++)
		{
			if (i < order.Count) reply.Append("<br>" + (i + 1) + "<br>" + (i == place ? -order[i].Value : order[i].Value));
			else reply.Append("<br>0<br>0");
		}
		return reply.ToString();
	}
}

public static class Program
{
	/// <summary>GameServer [port] [version]: serves on 127.0.0.1 until stopped.</summary>
	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
		string version = args.Length > 1 ? args[1] : "1.0a";
		GameServer server = new GameServer(port, version);
		server.Start();
		Console.WriteLine("Game server stand-in on 127.0.0.1:" + port + ", game version " + version);
		Thread.Sleep(Timeout.Infinite);
	}
}
