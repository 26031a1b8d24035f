// Stand-in for the social SDK. Sign-in is not rebuilt: FB.Login signs in the local account that the
// profile file named by FACEBOOK_PROFILE_FILE describes, in the JSON form
//   {"id": "1", "first_name": "Ann", "friends": {"data": [{"id": "2", "first_name": "Bo", "last_name": "Li"}]}}
// Without that file the login answers an error and nobody is signed in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Text { get; private set; }
	public string Error { get; private set; }
	public Texture Texture { get; private set; }
	public FBResult(string text, string error = null, Texture texture = null) { Text = text; Error = error; Texture = texture; }
}

public static class FbDebug
{
	public static void Log(string message) { Debug.Log("FB: " + message); }
}

public static class FB
{
	static string profile;
	public static bool IsLoggedIn { get { return profile != null; } }
	public static string UserId { get; private set; }

	internal static void Reset() { profile = null; UserId = null; }

	/// <summary>
	/// This stub calls onInitComplete at once, inside Init, and never calls onHideUnity. The
	/// Facebook SDK for Unity finishes initialising asynchronously.
	/// </summary>
	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null) { onInitComplete(); }

	public static void Login(string scope, FacebookDelegate callback)
	{
		string path = Environment.GetEnvironmentVariable("FACEBOOK_PROFILE_FILE");
		FBResult result;
		try
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path)) throw new IOException("no profile file");
			string text = File.ReadAllText(path);
			UserId = JsonDocument.Parse(text).RootElement.GetProperty("id").GetString();
			profile = text;
			result = new FBResult("{\"user_id\":\"" + UserId + "\"}");
		}
		catch (Exception e)
		{
			Reset();
			result = new FBResult(null, "Login failed: " + e.Message);
		}
		if (callback != null) callback(result);
	}

	public static void GetAuthResponse(FacebookDelegate callback)
	{
		if (callback != null) callback(IsLoggedIn ? new FBResult("{\"user_id\":\"" + UserId + "\"}") : new FBResult(null, "Not logged in"));
	}

	/// <summary>/me?... answers the profile; /{id}/picture?... a blank picture of the asked size.</summary>
	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback)
	{
		// Every callback here runs before API returns and needs no network. The SDK sends Graph
		// requests and answers asynchronously.
		FBResult result;
		if (!IsLoggedIn) result = new FBResult(null, "Not logged in");
		else if (query.StartsWith("/me?")) result = new FBResult(profile);
		else if (query.Contains("/picture"))
		{
			int width = Number(query, "width", 50), height = Number(query, "height", 50);
			result = new FBResult("", null, new Texture2D(width, height) { name = query.Split('/')[1] });
		}
		else result = new FBResult(null, "Unsupported query " + query);
		if (callback != null) callback(result);
	}

	static int Number(string query, string key, int fallback)
	{
		foreach (string part in query.Substring(query.IndexOf('?') + 1).Split('&'))
			if (part.StartsWith(key + "=")) return int.Parse(part.Substring(key.Length + 1));
		return fallback;
	}

	/// <summary>
	/// Feed only logs and answers here, without the share dialog the SDK opens for the player;
	/// AppRequest does the same.
	/// </summary>
	public static void Feed(string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", FacebookDelegate callback = null)
	{
		Debug.Log("FB.Feed: " + linkName + " | " + linkCaption + " | " + linkDescription + " | " + link + " | " + picture);
		if (callback != null) callback(new FBResult("{}", IsLoggedIn ? null : "Not logged in"));
	}

	public static void AppRequest(string message, string title = "", FacebookDelegate callback = null)
	{
		Debug.Log("FB.AppRequest: " + title + " | " + message);
		if (callback != null) callback(new FBResult("{}", IsLoggedIn ? null : "Not logged in"));
	}
}

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }
}

namespace Facebook.MiniJSON
{
	/// <summary>Reads JSON text into dictionaries, lists, strings, longs, doubles, bools and nulls.</summary>
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try { return Convert(JsonDocument.Parse(json).RootElement); }
			catch (JsonException) { return null; }
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> d = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = Convert(p.Value);
					return d;
				case JsonValueKind.Array:
					List<object> l = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) l.Add(Convert(item));
					return l;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long n) ? (object)n : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
