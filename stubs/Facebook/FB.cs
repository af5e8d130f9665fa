// Stands in for the Facebook SDK's FB class and its results: the logged-in user ("me"), the friends
// and the inbox ("apprequests") are read from facebook.json in Application.persistentDataPath; app
// requests are added to its "sent" list and deleted requests leave "apprequests". No file, or no
// "me" in it: nobody is logged in. Offline (Application.internetReachability): every call fails.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET,
		DELETE
	}

	public interface IResult
	{
		string Error { get; }

		string RawResult { get; }
	}

	public interface IGraphResult : IResult
	{
		/// <summary>The picture of a "/{id}/picture" call: here a blank texture named "avatar {id}".</summary>
		Texture2D Texture { get; }
	}

	public class AccessToken
	{
		public string UserId { get; private set; }

		public static AccessToken CurrentAccessToken
		{
			get
			{
				string id = (string)FB.Load()?["me"]?["id"];
				return id == null ? null : new AccessToken { UserId = id };
			}
		}
	}

	public static class FB
	{
		class Result : IGraphResult, IAppRequestResult
		{
			public string Error { get; set; }
			public string RawResult { get; set; }
			public string RequestID { get; set; }
			public IEnumerable<string> To { get; set; }
			public Texture2D Texture { get; set; }
		}

		public static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "facebook.json"); }
		}

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		internal static JsonObject Load()
		{
			return File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath)) as JsonObject : null;
		}

		static void Save(JsonObject file)
		{
			File.WriteAllText(FilePath, file.ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
		}

		static Result Check(JsonObject file)
		{
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				return new Result { Error = "offline" };
			}
			return file?["me"] == null ? new Result { Error = "not logged in" } : null;
		}

		static JsonArray List(JsonObject file, string key)
		{
			if (file[key] is JsonArray list)
			{
				return list;
			}
			file[key] = new JsonArray();
			return (JsonArray)file[key];
		}

		/// <summary>
		/// Graph calls: GET "/me", "/me/friends" and "/me/apprequests" ({"data": [...]}), "/{id}/picture"
		/// (the user's or a friend's); DELETE
		/// "/{request id}" removes that request from the inbox.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			JsonObject file = Load();
			Result result = Check(file);
			if (result == null)
			{
				string path = query.Split('?')[0].Trim('/');
				if (method == HttpMethod.DELETE)
				{
					JsonArray inbox = List(file, "apprequests");
					JsonNode request = inbox.FirstOrDefault(x => (string)x?["id"] == path);
					inbox.Remove(request);
					Save(file);
					Console.WriteLine("Facebook delete " + path);
					result = new Result { RawResult = "{\"success\":" + (request != null ? "true" : "false") + "}" };
				}
				else if (path.EndsWith("/picture"))
				{
					string id = path.Split('/')[0];
					bool known = (string)file["me"]["id"] == id || List(file, "friends").Any(x => (string)x?["id"] == id);
					result = known ? new Result { RawResult = "{}", Texture = new Texture2D { name = "avatar " + id, width = 50, height = 50 } } : new Result { Error = "no picture for " + id };
				}
				else if (path == "me")
				{
					result = new Result { RawResult = file["me"].ToJsonString() };
				}
				else if (path == "me/friends" || path == "me/apprequests")
				{
					JsonArray data = List(file, path == "me/friends" ? "friends" : "apprequests");
					result = new Result { RawResult = new JsonObject { ["data"] = data.DeepClone() }.ToJsonString() };
				}
				else
				{
					result = new Result { Error = "unknown query " + query };
				}
			}
			callback?.Invoke(result);
		}

		/// <summary>
		/// Sends an app request to the given friends; the request is kept in the file's "sent" list
		/// with a new id.
		/// </summary>
		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			JsonObject file = Load();
			Result result = Check(file);
			if (result == null)
			{
				JsonArray sent = List(file, "sent");
				List<string> recipients = (to ?? Enumerable.Empty<string>()).ToList();
				string id = "request" + (sent.Count + 1);
				sent.Add(new JsonObject
				{
					["id"] = id,
					["from"] = file["me"].DeepClone(),
					["to"] = new JsonArray(recipients.Select(x => (JsonNode)x).ToArray()),
					["message"] = message,
					["data"] = data,
					["title"] = title
				});
				Save(file);
				Console.WriteLine("Facebook app request " + id + " to " + string.Join(",", recipients));
				result = new Result { RequestID = id, To = recipients, RawResult = sent[sent.Count - 1].ToJsonString() };
			}
			callback?.Invoke(result);
		}
	}
}
