// Stand-in for the social network SDK: a sign-in service without network. Init and Login only set
// flags; Feed and API print what would be sent and answer with a JSON text at once.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST
	}
}

// The answer to a request: an error text, or a text (JSON), or a picture.
public class FBResult
{
	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}

	public string Error { get; private set; }
	public string Text { get; private set; }
	public Texture2D Texture { get; private set; }
}

public delegate void FBInitDelegate();
public delegate void FBHideDelegate(bool isGameShown);
public delegate void FBResultDelegate(FBResult result);

public static class FB
{
	// The id the stand-in's service gives the signed-in user.
	const string SignedInUserId = "100000000000001";

	static readonly List<string> grantedScopes = new List<string>();
	static int postCount;

	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; } = "";

	// Connects to the service (no login yet) and calls onInitComplete.
	public static void Init(FBInitDelegate onInitComplete, string appId, bool cookie, bool logging, bool status, bool xfbml, bool frictionlessRequests, FBHideDelegate onHideGame)
	{
		IsInitialized = true;
		if (onInitComplete != null)
		{
			onInitComplete();
		}
	}

	// Signs the user in with the comma-separated scopes; an error before Init.
	public static void Login(string scope, FBResultDelegate callback)
	{
		if (!IsInitialized)
		{
			Answer(callback, new FBResult(null, "FB.Login: FB.Init has not been called"));
			return;
		}
		IsLoggedIn = true;
		UserId = SignedInUserId;
		grantedScopes.Clear();
		foreach (string s in (scope ?? "").Split(','))
		{
			string name = s.Trim();
			if (name.Length > 0 && !grantedScopes.Contains(name))
			{
				grantedScopes.Add(name);
			}
		}
		Answer(callback, new FBResult(Json(new Dictionary<string, object> { { "is_logged_in", true }, { "user_id", UserId } }), null));
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		UserId = "";
		grantedScopes.Clear();
	}

	// Posts to a feed: prints every non-empty field on one line and answers the new post's id.
	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FBResultDelegate callback)
	{
		List<string> fields = new List<string>();
		AddField(fields, "toId", toId);
		AddField(fields, "link", link);
		AddField(fields, "linkName", linkName);
		AddField(fields, "linkCaption", linkCaption);
		AddField(fields, "linkDescription", linkDescription);
		AddField(fields, "picture", picture);
		AddField(fields, "mediaSource", mediaSource);
		AddField(fields, "actionName", actionName);
		AddField(fields, "actionLink", actionLink);
		AddField(fields, "reference", reference);
		Console.WriteLine("FB.Feed: " + string.Join("; ", fields));
		Answer(callback, new FBResult(Json(new Dictionary<string, object> { { "id", NewPostId() } }), null));
	}

	// A request to the service's API: prints it and answers a JSON text. A permissions query
	// answers the scopes granted at Login.
	public static void API(string query, HttpMethod method, FBResultDelegate callback, WWWForm formData)
	{
		Console.WriteLine("FB.API: " + method + " " + query + (formData != null ? " form: " + formData : ""));
		Dictionary<string, object> answer = new Dictionary<string, object>();
		if (query != null && query.Contains("permissions"))
		{
			List<Dictionary<string, object>> data = new List<Dictionary<string, object>>();
			foreach (string s in grantedScopes)
			{
				data.Add(new Dictionary<string, object> { { "permission", s }, { "status", "granted" } });
			}
			answer["data"] = data;
		}
		else if (method == HttpMethod.POST)
		{
			string postId = NewPostId();
			answer["id"] = postId.Substring(postId.IndexOf('_') + 1);
			answer["post_id"] = postId;
		}
		else
		{
			answer["id"] = UserId;
		}
		Answer(callback, new FBResult(Json(answer), null));
	}

	static void AddField(List<string> fields, string name, string value)
	{
		if (!string.IsNullOrEmpty(value))
		{
			fields.Add(name + "=" + value);
		}
	}

	static string NewPostId()
	{
		postCount++;
		return (IsLoggedIn ? UserId : "0") + "_" + postCount;
	}

	static string Json(Dictionary<string, object> value)
	{
		return JsonSerializer.Serialize(value);
	}

	static void Answer(FBResultDelegate callback, FBResult result)
	{
		if (callback != null)
		{
			callback(result);
		}
	}
}
