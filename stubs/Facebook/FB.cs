// Stand-in for the Facebook sign-in SDK: it logs in the account given in the environment
// (FB_ACCOUNT="id,name,email[,picture url]"); with none set, a login comes back cancelled.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T> (T result);

	public class LoginResult
	{
		public bool Cancelled;
		public string Error;
		public Dictionary<string, object> ResultDictionary = new Dictionary<string, object> ();
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init (Action onInitComplete)
		{
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete ();
		}

		public static void LogInWithReadPermissions (IEnumerable<string> permissions, FacebookDelegate<LoginResult> callback)
		{
			LoginResult result = new LoginResult ();
			string account = Environment.GetEnvironmentVariable ("FB_ACCOUNT");
			if (!IsInitialized) {
				result.Error = "FB is not initialized";
			} else if (string.IsNullOrEmpty (account)) {
				result.Cancelled = true;
			} else {
				string[] fields = account.Split (',');
				string[] keys = { "id", "name", "email", "picture" };
				for (int i = 0; i < keys.Length; i++)
					result.ResultDictionary [keys [i]] = i < fields.Length ? fields [i].Trim () : string.Empty;
			}
			callback (result);
		}
	}
}
