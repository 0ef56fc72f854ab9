// Stand-in for Prime31's Facebook plugin (session, Graph API, dialogs): serves the social graph of the JSON file named by Facebook.GraphFile.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Prime31
{
	public class Facebook
	{
		static Facebook singleton;
		static string graphFile;
		static Dictionary<string, object> graph;

		public string accessToken;
		public string appAccessToken;
		public Action<string> dialogCompletedWithUrlEvent;
		public Action<string> dialogFailedEvent;
		List<object> permissions = new List<object>();
		int requests;

		public static Facebook instance
		{
			get
			{
				if (singleton == null)
				{
					singleton = new Facebook();
				}
				return singleton;
			}
		}

		// The account the player signs in with: {"player": {id, name, score?}, "friends": [{id, name, score?}], "permissions": [granted to the app]}.
		// Setting it (re)loads the file and closes the session; null = no account, login fails.
		public static string GraphFile
		{
			get { return graphFile; }
			set
			{
				graphFile = value;
				graph = value == null ? null : (Dictionary<string, object>)Plain(JsonDocument.Parse(File.ReadAllText(value)).RootElement);
				instance.logout();
				WWW.AddHandler("https://graph.facebook.com/", Picture);
			}
		}

		// Answers the picture URL of a user of the graph (https://graph.facebook.com/{id}/picture); the WWW stand-in gives its blank texture.
		static string Picture(string url, Dictionary<string, string> form)
		{
			var user = User(url.Split('/')[3]);
			if (user == null)
			{
				return null;
			}
			Debug.Log("Facebook: picture of " + user["name"]);
			return url;
		}

		static object Plain(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Plain(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Plain).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		static List<object> Friends
		{
			get { return (List<object>)graph["friends"]; }
		}

		static List<object> FriendIdNames()
		{
			return Friends.Select(f => (object)IdName((Dictionary<string, object>)f)).ToList();
		}

		static Dictionary<string, object> User(string id)
		{
			if (graph == null)
			{
				return null;
			}
			var player = (Dictionary<string, object>)graph["player"];
			if (id == "me" || id == (string)player["id"])
			{
				return player;
			}
			return Friends.Cast<Dictionary<string, object>>().FirstOrDefault(f => (string)f["id"] == id);
		}

		static Dictionary<string, object> Data(object data)
		{
			return new Dictionary<string, object> { { "data", data } };
		}

		static Dictionary<string, object> IdName(Dictionary<string, object> user)
		{
			return new Dictionary<string, object> { { "id", user["id"] }, { "name", user["name"] } };
		}

		// The player accepts the permissions asked, over those already granted to the app.
		public void login(string[] asked, Action success, Action<string> fail)
		{
			if (graph == null)
			{
				fail("Login cancelled: no Facebook account on this machine");
				return;
			}
			var player = User("me");
			accessToken = "token-" + player["id"];
			permissions = new List<object>((List<object>)graph["permissions"]);
			permissions.AddRange(asked.Where(p => !permissions.Contains(p)));
			Debug.Log("Facebook: logged in as " + player["name"] + " (" + player["id"] + ")");
			success();
		}

		public void logout()
		{
			accessToken = null;
			permissions = new List<object>();
		}

		public List<object> getSessionPermissions()
		{
			return permissions;
		}

		// The player accepts the permissions asked while a session is open.
		public void reauthorize(string[] asked, Action success, Action<string> fail)
		{
			if (accessToken == null)
			{
				fail("No active session");
				return;
			}
			permissions.AddRange(asked.Where(p => !permissions.Contains(p)));
			success();
		}

		// Answers the completion URL Facebook sends back: the request id and each recipient, or the post id.
		public void showDialog(string dialogType, Dictionary<string, string> options)
		{
			if (accessToken == null)
			{
				dialogFailedEvent("No active session");
				return;
			}
			string url = "fbconnect://success?" + (dialogType == "apprequests" ? "request=" : "post_id=") + ++requests;
			string[] to = options.ContainsKey("to") && options["to"] != "" ? options["to"].Split(',') : new string[0];
			for (int i = 0; i < to.Length; i++)
			{
				url += "&to%5B" + i + "%5D=" + to[i];
			}
			Debug.Log("Facebook: " + dialogType + " dialog answered " + url);
			dialogCompletedWithUrlEvent(url);
		}

		public void graphRequest(string path, Action<string, object> completionHandler)
		{
			graphRequest(path, HTTPVerb.GET, completionHandler);
		}

		public void graphRequest(string path, HTTPVerb verb, Action<string, object> completionHandler)
		{
			Answer(path, null, completionHandler);
		}

		public void post(string path, Dictionary<string, object> parameters, Action<string, object> completionHandler)
		{
			Answer(path, parameters, completionHandler);
		}

		// path = node[/edge][?query]; node = "me", a user id or (for scores) the app. GET without parameters, POST with.
		void Answer(string path, Dictionary<string, object> parameters, Action<string, object> completionHandler)
		{
			if (accessToken == null)
			{
				completionHandler("OAuthException: An active access token must be used to query information about the current user.", null);
				return;
			}
			string[] parts = path.Split('?')[0].Split('/');
			var user = User(parts[0]);
			string edge = parts.Length > 1 ? parts[1] : null;
			object result;
			if (user == null && edge == "scores")
			{
				var scores = new[] { User("me") }.Concat(Friends.Cast<Dictionary<string, object>>()).Where(u => u.ContainsKey("score"))
					.Select(u => new Dictionary<string, object> { { "user", IdName(u) }, { "score", Convert.ToInt32(u["score"]) } });
				result = Data(scores.OrderByDescending(u => (int)u["score"]).Cast<object>().ToList());
			}
			else if (user == null)
			{
				completionHandler("GraphMethodException: Unsupported request " + path, null);
				return;
			}
			else if (parameters != null)
			{
				Debug.Log("Facebook: posted " + path + " " + string.Join(", ", parameters.Where(p => !p.Key.EndsWith("access_token")).Select(p => p.Key + "=" + p.Value)));
				if (edge == "scores")
				{
					user["score"] = int.Parse((string)parameters["score"]);
				}
				else
				{
					if (!user.ContainsKey(edge))
					{
						user[edge] = new List<object>();
					}
					((List<object>)user[edge]).Add(parameters);
				}
				result = true;
			}
			else if (edge == null)
			{
				var node = IdName(user);
				if (user == User("me"))
				{
					node["friends"] = Data(FriendIdNames());
				}
				result = node;
			}
			else if (edge == "friends")
			{
				result = Data(FriendIdNames());
			}
			else if (edge == "picture")
			{
				result = Data(new Dictionary<string, object> { { "url", "https://graph.facebook.com/" + user["id"] + "/picture" } });
			}
			else
			{
				result = Data(user.ContainsKey(edge) ? user[edge] : new List<object>());
			}
			completionHandler(null, result);
		}
	}
}
