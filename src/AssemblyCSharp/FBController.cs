using System;
using Facebook.Unity;

namespace AssemblyCSharp
{
	/// <summary>
	/// Facebook sign-in for the login scene: on success it hands on the account's id, name, email
	/// and picture.
	/// </summary>
	public class FBController
	{
		public void init ()
		{
			if (!FB.IsInitialized)
				FB.Init (null);
		}

		public void StartFacebookLogin (Action<string, string, string, string> onSuccess, Action onFailure)
		{
			FB.LogInWithReadPermissions (new string[] { "public_profile", "email" }, delegate(LoginResult result) {
				if (result.Cancelled || !string.IsNullOrEmpty (result.Error)) {
					onFailure ();
					return;
				}
				onSuccess ((string)result.ResultDictionary ["id"], (string)result.ResultDictionary ["name"], (string)result.ResultDictionary ["email"], (string)result.ResultDictionary ["picture"]);
			});
		}
	}
}
