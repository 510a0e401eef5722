// Builds the login scene as the engine's scene file would: the lasting singletons, then the login
// screen (LoginSceneScript with its buttons, texts, loading overlay and quit question).
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneParts;

namespace Example
{
	/// <summary>
	/// The inactive root lets every reference below be assigned before LoginSceneScript's startup
	/// runs, since Unity runs startup only once an object is active.
	/// </summary>
	public static class LoginScene
	{
		public const string Name = "login_scene";

		public static void Build ()
		{
			Singletons.Build ();
			GameObject root = new GameObject ("LoginScene");
			// The root stays inactive until the final SetActive(true), so no script under it
			// starts while fields are still null.
			root.SetActive (false);
			root.AddComponent<Canvas> ();
			LoginSceneScript login = root.AddComponent<LoginSceneScript> ();
			login.GuestLoginButton = Button (root, "GuestLoginButton", "Play as Guest");
			login.FacebookLoginButton = Button (root, "FacebookLoginButton", "Login with Facebook");
			login.BenefitText = Label (root, "BenefitText", string.Empty);
			login.MessageText = Label (root, "MessageText", string.Empty);

			// The loading overlay and the quit question start inactive, so the login screen opens
			// with neither showing.
			GameObject overlay = Add (root, "LoginOverlay", 0, 0, false);
			login.OverlayInstance = overlay.AddComponent<LoginOverlay> ();
			GameObject loader = Add (overlay, "ProgressLoader");
			login.OverlayInstance.ProgressLoader = loader.AddComponent<ProgressLoader> ();
			login.OverlayInstance.ProgressLoader.MessageText = Label (loader, "LoaderText", string.Empty);

			GameObject quit = Add (root, "QuitPopupOverlay", 0, 0, false);
			login._QuitPopupOverlay = quit.AddComponent<QuitPopupOverlay> ();
			// The question label is not stored anywhere; only the Yes and No buttons are kept on
			// QuitPopupOverlay.
			Label (quit, "QuitText", "Do you want to quit the game?");
			login._QuitPopupOverlay.YesButton = Button (quit, "YesButton", "Yes");
			login._QuitPopupOverlay.NoButton = Button (quit, "NoButton", "No");
			root.SetActive (true);
		}
	}
}
