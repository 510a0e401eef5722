/*
 * Drives the login scene that Program.Start sets up: the reconnecting overlay, guest and Facebook
 * login, the already-logged-in answer, the quit popup on Escape, and script exceptions reaching
 * DroidLog. The constructor fixes DEVICE_ID, clears FB_ACCOUNT and registers a choose_scene that
 * only creates one object, so a finished login shows up as the active scene name. Printed swaps
 * Console.Out for a StringWriter while an action runs; RoomServiceTests reuses it to read what web
 * calls print.
 */
using System;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace AssemblyCSharp.Tests
{
	public class LoginSceneTests : EngineTest
	{
		/// <summary>
		/// Throws on each Update, so a single Engine.Step shows where the engine sends an uncaught
		/// script exception.
		/// </summary>
		class Faulty : MonoBehaviour
		{
			void Update () { throw new InvalidOperationException ("broken script"); }
		}

		public LoginSceneTests ()
		{
			// The stub's deviceUniqueIdentifier returns DEVICE_ID, so a guest login stores
			// device-L.
			Environment.SetEnvironmentVariable ("DEVICE_ID", "device-L");
			Environment.SetEnvironmentVariable ("FB_ACCOUNT", null);
			Program.Start (null);
			SceneManager.RegisterScene ("choose_scene", () => new GameObject ("ChooseScene"));
		}

		internal static string Printed (Action run)
		{
			TextWriter standard = Console.Out;
			StringWriter text = new StringWriter ();
			Console.SetOut (text);
			run ();
			Console.SetOut (standard);
			return text.ToString ();
		}

		[Fact]
		public void TheOverlayShowsReconnectingUntilConnectedAtStartAndAfterADrop ()
		{
			// Two passes are made, at start and again after Disconnect: the loader must read
			// Reconnecting within three frames, and the overlay must be gone after ten seconds.
			for (int drop = 0; drop < 2; drop++) {
				Engine.RunFrames (3);
				Assert.Contains ("LoaderText text=\"Reconnecting to server....\"", Engine.Screen ());
				Engine.RunSeconds (10);
				Assert.Null (GameObject.Find ("LoginOverlay"));
				Assert.Contains ("BenefitText text=\"Get 25,000 Chips reward\"", Engine.Screen ());
				PhotonNetwork.Disconnect ();
			}
		}

		[Theory]
		[InlineData ("GuestLoginButton", null, "choose_scene", "Guest1001", "device-L")]
		[InlineData ("FacebookLoginButton", "fb42,Asha,asha@example.org", "choose_scene", "Asha", "fb42")]
		[InlineData ("FacebookLoginButton", null, LoginScene.Name, "", "")]
		public void LoginSavesThePlayerAndLoadsChooseScene (string button, string account, string scene, string name, string id)
		{
			Environment.SetEnvironmentVariable ("FB_ACCOUNT", account);
			// Eleven seconds is past the ten after which the first test finds the overlay gone, so
			// any overlay seen after the click comes from the login.
			Engine.RunSeconds (11);
			Engine.Click (button);
			// In the rows, guest gives Guest1001 with the device id, and an FB account of id, name
			// and mail gives its name and id. With no account the scene stays on LoginScene, with
			// empty name and id and no overlay.
			Assert.Equal (name != string.Empty, GameObject.Find ("LoginOverlay") != null);
			Engine.Step ();
			Assert.Equal (scene, SceneManager.ActiveSceneName);
			PlayerDataModel player = PlayerConfig.GetPlayerData ();
			// The id is compared with the device id when there is no account, and with the
			// Facebook id otherwise.
			Assert.Equal (new[] { name, id }, new[] { player.UserName, account == null ? player.UniqueDeviceIdentifier : player.FacebookID });
		}

		[Fact]
		public void AlreadyloginHidesTheOverlayAndShowsTheLogoutMessageWhenAlreadyPlaying ()
		{
			Engine.RunFrames (3);
			JsonData.JsonUtils.UserPojo answer = new JsonData.JsonUtils.UserPojo { LogoutMsg = "Logged in elsewhere" };
			// Without AlreadyPlaying, the answer only hides the overlay. With it set and delivered
			// as a CreateProfile web response, the logout text shows and the login scene stays
			// active.
			this.PostNotification (LoginSceneScript.Alreadylogin, answer);
			Assert.Null (GameObject.Find ("LoginOverlay"));
			Assert.DoesNotContain (answer.LogoutMsg, Engine.Screen ());
			answer.AlreadyPlaying = true;
			PhotonManager.Instance.OnWebRpcResponse (new WebRpcResponse { Name = "CreateProfile", Data = JsonUtility.ToJson (answer) });
			Assert.Contains ("MessageText text=\"Logged in elsewhere\"", Engine.Screen ());
			Assert.Equal (LoginScene.Name, SceneManager.ActiveSceneName);
		}

		[Fact]
		public void EscapeOpensTheQuitPopupAndNoClosesIt ()
		{
			Engine.PressKey (KeyCode.Escape);
			// One Step lets the scene see the key press before the popup's NoButton is clicked.
			Engine.Step ();
			Assert.True (Engine.Click ("NoButton"));
			Assert.Null (GameObject.Find ("QuitPopupOverlay"));
		}

		[Fact]
		public void AnExceptionInAScriptReachesDroidLog ()
		{
			GameObject.Find ("LoginScene").AddComponent<Faulty> ();
			// Printed captures the console during one Step, in which Faulty's Update throws.
			Assert.Contains ("DroidLog: InvalidOperationException: broken script", Printed (Engine.Step));
		}
	}
}
