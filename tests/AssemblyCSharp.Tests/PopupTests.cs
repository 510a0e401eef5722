/*
 * Checks the table popups on a bare canvas: that each popup opens alone and closes, the
 * information text, the menu's switch-table button, the store and its IAP error, the boot amount
 * tape, list and OK, and the event message. Build sets everything up in order, giving a frame
 * where needed: singletons, common data with one boot setting, an inactive table with only a chat
 * button, the popup scene, a connection and a guest login. Only after that does it register the
 * log callback that fills Log, so NoErrors and BootReachedTheService judge only messages from the
 * test's own steps.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace AssemblyCSharp.Tests
{
	public class PopupTests : EngineTest
	{
		readonly List<string> Log = new List<string> ();

		/// <summary>Lasting objects, a guest on the service, one boot setting, the popups on a bare canvas.</summary>
		TableController Build ()
		{
			Singletons.Build ();
			// This is one boot setting from 100 to 500 in steps of 100, which gives the tape its
			// five ticks.
			PlayerConfig.SaveCommonData ("{\"bootsetting\":[{\"MinBoot\":\"100\",\"MaxBoot\":\"500\",\"Differance\":\"100\"}],\"AvatarImage\":[]}");
			GameObject table = new GameObject ("Table");
			table.SetActive (false); // a bare table: only its chat button is wired
			// The controller is added while the table is inactive, so the stub's AddComponent does
			// not activate it at once.
			TableController controller = table.AddComponent<TableController> ();
			controller.ChatButton = new GameObject ("ChatButton").AddComponent<Button> ();
			PopupScene.Build (new GameObject ("Canvas"), controller);
			PhotonNetwork.ConnectUsingSettings ("1.0");
			Engine.RunFrames (1);
			GameController.Instance.GuestLogin ();
			Engine.RunFrames (1);
			Application.RegisterLogCallback ((message, stack, type) => Log.Add (type + ": " + message));
			return controller;
		}

		/// <summary>
		/// Entries start with the LogType name, so any Error or Exception entry fails the test.
		/// </summary>
		void NoErrors () { Assert.DoesNotContain (Log, l => l.StartsWith ("Error") || l.StartsWith ("Exception")); }

		/// <summary>GameController.SetBootAmount's web call was answered with that boot.</summary>
		void BootReachedTheService (string amount) { Assert.Contains (Log, l => l.StartsWith ("Log: PhotonManager SetBootAmount") && l.Contains ("\"BootAmount\":" + amount + "}")); }

		[Theory]
		[InlineData ("MenuButton", "MenuPopup", true)]
		[InlineData ("ChatButton", "ChatPopup", false)] // PopupHandler opens chat without a sound
		[InlineData ("InfoButton", "InformationPopup", true)]
		[InlineData ("MenuButton SettingsButton", "SettingPopup", true)]
		[InlineData ("MenuButton AboutButton", "AboutPopup", true)]
		[InlineData ("MenuButton SupportButton", "SupportPopup", true)]
		[InlineData ("MenuButton StoreButton", "BuyPopup", true)]
		[InlineData ("BootAmountButton", "BootAmountPopup", false)]
		public void EachPopupOpensAloneOnTheOverlayAndCloseHidesIt (string clicks, string popup, bool sound)
		{
			Build ();
			AudioSource source = null;
			foreach (string name in clicks.Split (' ')) {
				// A new AudioSource is set before each click, so lastPlayed holds only the sound
				// of the last click in the row.
				source = SoundManager.instance.Source = SoundManager.instance.gameObject.AddComponent<AudioSource> ();
				Assert.True (Engine.Click (name));
			}
			Engine.RunFrames (1);
			Assert.NotNull (GameObject.Find (popup));
			// The menu must be closed once a popup opened from it shows, unless the menu is the
			// popup under test.
			Assert.Null (popup == "MenuPopup" ? null : GameObject.Find ("MenuPopup"));
			Assert.Equal (sound ? SoundManager.instance.ClickSound : null, source.lastPlayed);
			Assert.True (Engine.Click ("CloseButton"));
			// Close must remove the whole PopupHandler, not only the popup.
			Assert.Null (GameObject.Find ("PopupHandler"));
			NoErrors ();
		}

		[Fact]
		public void InformationShowsTheTableTypeAndItsGamesBootAndLimits ()
		{
			TeenPattiGame game = Build ().gameObject.AddComponent<GameStateController> ().Game;
			GameController.Instance.TypeOfGame = GameType.JOKER_TABLE;
			// These must appear compacted as 1.5K and 2.5M, with the table type by name and MaxPot
			// reading No limit.
			game.BootAmount = 1500; game.MaxChaal = 2500000;
			Engine.Click ("InfoButton");
			string screen = Engine.Screen ();
			foreach (string text in new[] { "TableType text=\"JOKER_TABLE\"", "Boot text=\"1.5K\"", "MaxChaal text=\"2.5M\"", "MaxPot text=\"No limit\"" })
				Assert.Contains (text, screen);
		}

		[Fact]
		public void ShowMenuPopupWithTrueLeavesSwitchTableNotInteractable ()
		{
			Build ();
			Engine.Click ("MenuButton"); // ShowMenuPopup (false) leaves it as it was
			Assert.True (GameObject.Find ("SwitchTableButton").GetComponent<Button> ().interactable);
			// Calling the handler with true must turn the button off.
			GameObject.Find ("PopupHandler").GetComponent<PopupHandler> ().ShowMenuPopup (true);
			Assert.False (GameObject.Find ("SwitchTableButton").GetComponent<Button> ().interactable);
		}

		[Fact]
		public void TheStoreAsksForPlansAndAnIapErrorReplacesItWithAMessage ()
		{
			Build ();
			Engine.Click ("MenuButton"); Engine.Click ("StoreButton");
			Engine.RunFrames (1);
			Assert.Contains (Log, l => l.StartsWith ("Log: PhotonManager getplanlist"));
			// Posting IapErrorMessage must close BuyPopup and show the message; its OK then
			// removes the PopupHandler.
			this.PostNotification (PopupHandler.IapErrorMessage);
			Assert.Null (GameObject.Find ("BuyPopup"));
			Assert.Contains ("MessageText text=\"Please download original APK from Play Store\"", Engine.Screen ());
			Assert.True (Engine.Click ("MessageOkButton"));
			Assert.Null (GameObject.Find ("PopupHandler"));
		}

		/// <summary>
		/// One row drags to 260, which must snap to 300. The other drags to 250, the midpoint of
		/// 200 and 300, which must snap down to 200.
		/// </summary>
		[Theory]
		[InlineData (260, "300")]
		[InlineData (250, "200")]
		public void BootAmountTapeSliderSnapAndOkSetTheBoot (float dragged, string amount)
		{
			Build ();
			Engine.Click ("BootAmountButton");
			Engine.RunFrames (1);
			Transform tape = GameObject.Find ("ScaleBar").transform; // one tick per step, its value in child 0
			Assert.Equal (new[] { "100", "200", "300", "400", "500" }, Enumerable.Range (0, tape.childCount).Select (i => tape.GetChild (i).GetChild (0).GetComponent<Text> ().text));
			Assert.True (Engine.Drag ("BootAmountSlider", dragged));
			Assert.Contains ("BootAmountText text=\"Boot Amount :" + amount + "\"", Engine.Screen ());
			Assert.True (Engine.Click ("BootAmountOkButton"));
			Engine.RunFrames (1);
			// After OK and a frame, the snapped amount must be both stored as the custom boot and
			// sent to the service.
			Assert.Equal (amount, PlayerConfig.GetCustomBootAmount ());
			Assert.Null (GameObject.Find ("PopupHandler"));
			BootReachedTheService (amount);
			NoErrors ();
		}

		[Fact]
		public void TheBootAmountListMakesCellsAndEnterSendsTheirAmounts ()
		{
			Build ();
			Engine.Click ("BootAmountButton");
			Engine.RunFrames (1);
			// The list is expected to hold 20 cells, and Enter must send 100, the setting's
			// MinBoot.
			Assert.Equal (20, GameObject.Find ("BootAmountList").transform.childCount);
			Assert.True (Engine.Click ("EnterButton"));
			Engine.RunFrames (1);
			BootReachedTheService ("100");
		}

		[Fact]
		public void EventMessageShowsOverItsParentAndOkHidesBoth ()
		{
			Build ();
			Transform canvas = GameObject.Find ("Canvas").transform;
			// GameObject.Find returns only active objects, so the EventMessage parent is picked
			// from the canvas children; Single also requires that there is exactly one.
			GameObject parent = Enumerable.Range (0, canvas.childCount).Select (i => canvas.GetChild (i).gameObject).Single (g => g.name == "EventMessage");
			parent.transform.GetChild (0).GetComponent<EventMessagePopup> ().Show ("Table closed");
			Engine.RunFrames (1);
			Assert.Contains ("EventMessageText text=\"Table closed\"", Engine.Screen ());
			Assert.True (Engine.Click ("EventOkButton"));
			// OK must deactivate both the parent and the popup child.
			Assert.False (parent.activeSelf || parent.transform.GetChild (0).gameObject.activeSelf);
		}
	}
}
