// Stand-in for Unity's web API: WWWForm, JsonUtility and UnityWebRequest. A request goes to the
// game-server stand-in that the host hands to UnityWebRequest.server; with none it ends in a
// network error, as on a phone with no connection.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value) => fields[fieldName] = value;
	}

	public static class JsonUtility
	{
		public static object FromJson(string json, Type type) => JsonSerializer.Deserialize(json, type, new JsonSerializerOptions { IncludeFields = true });
	}
}

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		/// <summary>
		/// Where requests go; set by the host.
		/// </summary>
		public static GameServer server;

		readonly string url;

		readonly WWWForm form;

		readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>();

		Dictionary<string, string> responseHeaders;

		UnityWebRequest(string url, WWWForm form)
		{
			this.url = url;
			this.form = form;
		}

		public bool isNetworkError { get; private set; }

		public long responseCode { get; private set; }

		public DownloadHandler downloadHandler { get; } = new DownloadHandler();

		public static UnityWebRequest Post(string uri, WWWForm postData) => new UnityWebRequest(uri, postData);

		public void SetRequestHeader(string name, string value) => requestHeaders[name] = value;

		public AsyncOperation SendWebRequest()
		{
			if (server == null)
			{
				isNetworkError = true;
			}
			else
			{
				(responseCode, responseHeaders, downloadHandler.text) = server.Handle(new Uri(url).AbsolutePath, requestHeaders, form.fields);
			}
			return new AsyncOperation { isDone = true };
		}

		public Dictionary<string, string> GetResponseHeaders() => responseHeaders;

		/// <summary>
		/// Nothing native is held here, so there is nothing to release.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class DownloadHandler
	{
		public string text { get; internal set; }
	}
}
