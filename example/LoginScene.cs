// Builds the login scene as the engine's scene file would: the lasting singletons, then the login
// screen (LoginSceneScript with its buttons, texts, loading overlay and quit question).
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class LoginScene
	{
		public const string Name = "login_scene";

		public static void Build ()
		{
			Singletons.Build ();
			GameObject root = new GameObject ("LoginScene");
			root.SetActive (false);
			root.AddComponent<Canvas> ();
			LoginSceneScript login = root.AddComponent<LoginSceneScript> ();
			login.GuestLoginButton = NewButton (root, "GuestLoginButton", "Play as Guest");
			login.FacebookLoginButton = NewButton (root, "FacebookLoginButton", "Login with Facebook");
			login.BenefitText = NewText (root, "BenefitText", string.Empty);
			login.MessageText = NewText (root, "MessageText", string.Empty);

			GameObject overlay = Child (root, "LoginOverlay");
			overlay.SetActive (false);
			login.OverlayInstance = overlay.AddComponent<LoginOverlay> ();
			GameObject loader = Child (overlay, "ProgressLoader");
			login.OverlayInstance.ProgressLoader = loader.AddComponent<ProgressLoader> ();
			login.OverlayInstance.ProgressLoader.MessageText = NewText (loader, "LoaderText", string.Empty);

			GameObject quit = Child (root, "QuitPopupOverlay");
			quit.SetActive (false);
			login._QuitPopupOverlay = quit.AddComponent<QuitPopupOverlay> ();
			NewText (quit, "QuitText", "Do you want to quit the game?");
			login._QuitPopupOverlay.YesButton = NewButton (quit, "YesButton", "Yes");
			login._QuitPopupOverlay.NoButton = NewButton (quit, "NoButton", "No");
			root.SetActive (true);
		}

		internal static GameObject Child (GameObject parent, string name)
		{
			GameObject child = new GameObject (name);
			child.transform.SetParent (parent.transform, false);
			return child;
		}

		internal static Text NewText (GameObject parent, string name, string text)
		{
			Text label = Child (parent, name).AddComponent<Text> ();
			label.text = text;
			return label;
		}

		internal static Button NewButton (GameObject parent, string name, string label)
		{
			GameObject button = Child (parent, name);
			NewText (button, "Text", label);
			return button.AddComponent<Button> ();
		}
	}
}
