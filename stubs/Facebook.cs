// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in service: one account, whose first
// name the host sets, signs in at once.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public enum HttpMethod
	{
		GET
	}

	public interface IResult
	{
		string Error { get; }

		IDictionary<string, object> ResultDictionary { get; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string TokenString { get; internal set; }
	}

	public static class FB
	{
		class Result : IResult
		{
			public string Error { get; set; }

			public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
		}

		/// <summary>
		/// The stand-in account's first name; set by the host.
		/// </summary>
		public static string firstName = "";

		public static bool IsLoggedIn { get; private set; }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<IResult> callback)
		{
			IsLoggedIn = true;
			AccessToken.CurrentAccessToken = new AccessToken { TokenString = Guid.NewGuid().ToString("N") };
			callback(new Result());
		}

		/// <summary>
		/// Answers the signed-in account's first_name.
		/// </summary>
		public static void API(string query, HttpMethod method, Action<IResult> callback)
		{
			var result = new Result { Error = IsLoggedIn ? null : "not logged in" };
			result.ResultDictionary["first_name"] = firstName;
			callback(result);
		}

		internal static void Reset()
		{
			firstName = "";
			IsLoggedIn = false;
			AccessToken.CurrentAccessToken = null;
		}
	}
}
