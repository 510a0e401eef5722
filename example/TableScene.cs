// Builds the table scene as the engine's scene file would: the table object with TableController,
// the state machine, the seat list and five seats around the pot, every view wired, then the
// popups. BuildAndJoin also joins a table through the program's own GameController.
using System;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneParts;

namespace Example
{
	public static class TableScene
	{
		/// <summary>
		/// Seats sit 300 units from the pot; chat bubbles use 200 (Radius - 100).
		/// </summary>
		const float Radius = 300;

		public static TableController Build ()
		{
			// Lets the table scene be built without the login scene having run first.
			if (GameController.Instance == null)
				Singletons.Build ();
			GameObject root = new GameObject ("Table");
			// Activating the root at the end starts every script at once;
			// GameStateController.Start then enters HiddenState.
			root.SetActive (false);
			root.AddComponent<Canvas> ();
			TableController t = root.AddComponent<TableController> ();
			// The state machine, the seat list and TableController share this object, since
			// GameStateController and BaseGameState look them up with GetComponent on it.
			root.AddComponent<GameStateController> ();
			PlayerContainer container = root.AddComponent<PlayerContainer> ();
			t.nativeShare = root.AddComponent<NativeShare> ();

			// Y positions lay the table out from top to bottom: game type at 500, invite panel at
			// 450, messages at 150 and 120, footer at -450.
			t.GameType = Label (root, "GameType", "", 0, 500).gameObject;
			t.InvitePanel = Add (root, "InvitePanel", 0, 450, false);
			t.InviteNumberText = Label (t.InvitePanel, "InviteNumberText", "", 0, 0);
			t.InviteButton = Button (t.InvitePanel, "InviteButton", "Invite", 100, 0);
			t.NextGameMessage = Label (root, "NextGameMessage", "", 0, 150, false).gameObject;
			t.NextGameWaitMessageGuest = Label (root, "NextGameWaitMessageGuest", "You will play from the next game", 0, 120, false).gameObject;
			t.HukumCard = Add<Image> (root, "HukumCard", 120, 0, false);

			// The pot in the centre, the deck the cards are dealt from just above it.
			GameObject pot = Add (root, "PotPanel", 0, 0, false);
			pot.AddComponent<Animator> ();
			t.PotPanel = pot.AddComponent<PotPanel> ();
			t.PotPanel.ChipsIconImage = Add<Image> (pot, "ChipsIconImage", -40, 0);
			t.PotPanel.ChipsPotImage = Add<Image> (pot, "ChipsPotImage", 0, 20);
			// TableChips and PotPanel.ChipsText are one and the same Text.
			t.TableChips = t.PotPanel.ChipsText = Label (pot, "TableChips", "0", 0, -20);
			t.AnimPotPanel = PotPlaceholder (root, "AnimPotPanel");
			t.AnimPotPanel_Dealer = PotPlaceholder (root, "AnimPotPanel_Dealer");
			t.DealerSharePot_Location = Add (root, "DealerSharePot_Location", 0, 450);
			// Every seat gets this one deck as its Dealer.
			GameObject deck = Add (root, "Deck", 0, 80);

			GameObject footer = t.FooterView = Add (root, "FooterView", 0, -450, false);
			t.PackButton = Button (footer, "PackButton", "Pack", -300, 0);
			t.ImageCheckPack = Check (t.PackButton, "ImageCheckPack", "PackTick");
			// The chaal button starts labelled "Blind"; LabelOf returns that label so the text can
			// change later.
			t.ChaalButton = Button (footer, "ChaalButton", "Blind", 0, 0);
			t.ChaalButtonText = LabelOf (t.ChaalButton);
			t.ImageCheckChaal = Check (t.ChaalButton, "ImageCheckChaal", "ChaalTick");
			t.ChaalAmountView = Add (footer, "ChaalAmountView", 0, 60, false);
			t.MinusAmountButton = Button (t.ChaalAmountView, "MinusAmountButton", "-", -80, 0);
			t.ChaalAmountText = Label (t.ChaalAmountView, "ChaalAmountText", "0", 0, 0);
			t.PlusAmountButton = Button (t.ChaalAmountView, "PlusAmountButton", "+", 80, 0);
			t.ShowButton = Button (footer, "ShowButton", "Show", 300, 0, false);
			t.ShowButtonText = LabelOf (t.ShowButton);
			t.ImageCheckShow = Check (t.ShowButton, "ImageCheckShow", "ShowTick");
			t.HammerViewButton = Button (footer, "HammerViewButton", "Hammer", 300, 60, false);
			t.HammerCountText = Label (t.HammerViewButton.gameObject, "HammerCountText", "0", 0, -20);
			t.ChatButton = Button (footer, "ChatButton", "Chat", -450, 0);
			t.GameLimitView = Add (footer, "GameLimitView", 0, 0, false);
			t.MaxBlindText = Label (t.GameLimitView, "MaxBlindText", "", -150, 0);
			t.MaxChaalText = Label (t.GameLimitView, "MaxChaalText", "", -50, 0);
			t.BootAmountText = Label (t.GameLimitView, "BootAmountText", "", 50, 0);
			t.MaxPotText = Label (t.GameLimitView, "MaxPotText", "", 150, 0);
			// These sprites are made in code and named only; they carry no image.
			t.PlusSprite = new Sprite { name = "plus" };
			t.MinusSprite = new Sprite { name = "minus" };
			t.PlusSpriteGrey = new Sprite { name = "plus_grey" };
			t.MinusSpriteGrey = new Sprite { name = "minus_grey" };

			t.SideShowToView = Add (root, "SideShowToView", 0, -300, false);
			Label (t.SideShowToView, "SideShowToMessage", "Side show asked", 0, 40);
			t.SideAccept = Button (t.SideShowToView, "SideAccept", "Accept", -80, 0);
			t.SideShowReject = Button (t.SideShowToView, "SideShowReject", "Reject", 80, 0);
			t.SideShowToProgress = Add<Image> (t.SideShowToView, "SideShowToProgress", 0, -40);
			t.SideShowFromView = Add (root, "SideShowFromView", 0, -300, false);
			Label (t.SideShowFromView, "SideShowFromMessage", "Side show sent", 0, 40);
			t.SideShowFromProgress = Add<Image> (t.SideShowFromView, "SideShowFromProgress", 0, -40);
			// A prefab, not part of the scene: TableController clones it into its rings.
			t.SideShowRingPrefab = new GameObject ("SideShowRing");
			t.SideShowRingPrefab.SetActive (false);
			t.SideShowRingPrefab.AddComponent<Image> ();

			// The table's own loading overlay, separate from the login scene's.
			t.Overlay = Add<LoginOverlay> (root, "LoginOverlay", 0, 0, false);
			t.Overlay.ProgressLoader = Add<ProgressLoader> (t.Overlay.gameObject, "ProgressLoader", 0, 0);
			t.Overlay.ProgressLoader.MessageText = t.Overlay.ProgressLoader.gameObject.AddComponent<Text> ();

			// Seven bubbles on a circle of 200; since 72 * 5 = 360, bubbles 5 and 6 fall on the
			// places of 0 and 1.
			ChatView[] chats = new ChatView[7];
			for (int i = 0; i < chats.Length; i++) {
				Vector3 at = Around (i, Radius - 100);
				chats [i] = Add<ChatView> (root, "ChatView" + i, at.x, at.y, false);
				chats [i].MessageText = chats [i].gameObject.AddComponent<Text> ();
			}
			t.ChatView0 = chats [0];
			t.ChatView1 = chats [1];
			t.ChatView2 = chats [2];
			t.ChatView3 = chats [3];
			t.ChatView4 = chats [4];
			t.ChatView5 = chats [5];
			t.ChatView6 = chats [6];

			Sprite avatar = new Sprite { name = "avatar" }, back = new Sprite { name = "card_back" };
			// Five seats, index 0 at the bottom for the local player; Seat gives only that one a
			// MyPlayerController.
			container.Players = new PlayerController[5];
			for (int i = 0; i < container.Players.Length; i++)
				container.Players [i] = Seat (root, i, pot, deck, avatar, back);

			// Popups come after the footer because PopupScene hooks table.ChatButton.
			PopupScene.Build (root, t);
			// Only now do Awake and Start run on every script under the root.
			root.SetActive (true);
			return t;
		}

		/// <summary>
		/// Builds the table, then joins a table of that type: normal, open, joker, muflis, ak47,
		/// hukum, or private (a new private table named after the saved user id and a 4-character code).
		/// </summary>
		public static void BuildAndJoin (string tableType)
		{
			// The scene is fully built and active before a join is asked for.
			Build ();
			switch (tableType) {
			case "normal":
				GameController.Instance.JoinGame (GameType.NORMAL_TABLE);
				break;
			case "open":
				GameController.Instance.JoinGame (GameType.OPEN_TABLE);
				break;
			case "joker":
				GameController.Instance.JoinGame (GameType.JOKER_TABLE);
				break;
			case "muflis":
				GameController.Instance.JoinGame (GameType.MUFLIS_TABLE);
				break;
			case "ak47":
				GameController.Instance.JoinGame (GameType.AK47_TABLE);
				break;
			case "hukum":
				GameController.Instance.JoinGame (GameType.HUKUM);
				break;
			case "private":
				// A code from 0 to 9999, zero-padded to four digits: 42 gives "0042", so the room
				// is named like "<UserID>_0042".
				string code = new System.Random ().Next (10000).ToString ("D4");
				GameController.Instance.JoinPrivateGame (GameType.PRIVATE_TABLE, PlayerConfig.GetPlayerData ().UserID + "_" + code);
				break;
			default:
				// An unknown type leaves the table built but joined to nothing.
				Debug.LogError ("Unknown table type: " + tableType);
				break;
			}
		}

		/// <summary>Seat i (local position) on the circle round the pot, its views named "Seat{i}...".</summary>
		static PlayerController Seat (GameObject root, int i, GameObject pot, GameObject deck, Sprite avatar, Sprite back)
		{
			// The seat's position on the circle of radius 300.
			Vector3 at = Around (i, Radius);
			string n = "Seat" + i;
			GameObject seat = Add (root, n, at.x, at.y);
			// Seat 0 is the local player and gets MyPlayerController; the other seats get
			// PlayerController.
			PlayerController p = i == 0 ? seat.AddComponent<MyPlayerController> () : seat.AddComponent<PlayerController> ();
			p.Background = seat.AddComponent<Image> ();
			p.PlayerImage = Add<Image> (seat, n + "Image", 0, 0);
			// The avatar is both the shown sprite and the default to fall back to.
			p.PlayerImage.sprite = p.DefaultPlayerSprite = avatar;
			p.NameText = Label (seat, n + "Name", "", 0, -60);
			p.ScoreText = Label (seat, n + "Score", "0", 0, -80);
			p.DealerView = Label (seat, n + "Dealer", "D", 50, 50, false).gameObject;
			p.StateText = Label (seat, n + "State", "", 0, 60, false);
			p.HammerView = Add<Image> (seat, n + "Hammer", -50, 50, false).gameObject;
			p.WaveImage = Add<Image> (seat, n + "Wave", 0, 0, false);
			p.WaveView = p.WaveImage.gameObject;
			p.ChaalAmountText = Label (seat, n + "ChaalAmount", "", 0, 90, false);
			p.ChaalAmountView = p.ChaalAmountText.gameObject;
			p.ChaalView = Add<Image> (seat, n + "Chips", 0, 0, false).gameObject;
			// All seats share the one pot and deck as the targets their chips and cards move
			// between.
			p.Pot = pot;
			p.Dealer = deck;
			p.CardsPanel = Add (seat, n + "Cards", 0, 30, false);
			p.CardAnimator = p.CardsPanel.AddComponent<Animator> ();
			p.CardImages = new Image[3];
			for (int c = 0; c < p.CardImages.Length; c++)
				p.CardImages [c] = Add<Image> (p.CardsPanel, n + "Card" + c, 40 * (c - 1), 0);
			p.CardBackSprite = back;
			p.SeeCardsObject = Add (p.CardsPanel, n + "SeeCards", 0, -30, false);
			if (i == 0)
				p.SeeCardsButton = Button (p.SeeCardsObject, "SeeCardsButton", "See", 0, 0);
			p.PackObject = Label (seat, n + "Packed", "Packed", 0, 30, false).gameObject;
			p.ShowView = Label (seat, n + "ShowView", "Show", 0, 0, false).gameObject;
			p.ShowView.AddComponent<ShowViewIndex> ();
			p.WinnerWheal = Add<Image> (seat, n + "WinnerWheal", 0, 0, false).gameObject;
			p.WinnerTextImage = Label (seat, n + "WinnerText", "Winner", 0, 110, false).gameObject;
			p.StarAnim = Add<Image> (seat, n + "Star", 0, 50, false).gameObject;
			p.WhiteWinnerView = Add<Image> (seat, n + "WhiteWinner", 0, 0, false).gameObject;
			p.DropChipsView = Add<Image> (seat, n + "DropChips", 0, 0, false).gameObject;
			// The seat itself is where its rings start and where pot animations land.
			p.RingSource = p.AnimPotDest = seat;
			// The greyed view starts hidden; DisabledState toggles it.
			seat.AddComponent<DisabledState> ().DisabledView = Add (seat, n + "Disabled", 0, 0, false);
			return p;
		}

		/// <summary>Local position i on a circle round the pot, the local player at the bottom.</summary>
		static Vector3 Around (int i, float radius)
		{
			// The angle is (-90 + 72i) degrees: i 0 gives (0, -r), the bottom; i 1 at r 300 gives
			// about (285.3, -92.7); five steps of 72 close the circle.
			double a = (-90 + 72 * i) * Math.PI / 180;
			return new Vector3 ((float)(radius * Math.Cos (a)), (float)(radius * Math.Sin (a)), 0);
		}

		static Text LabelOf (Button button)
		{
			// SceneParts.Button adds the Image as a component and the label as the first child, so
			// child 0 is the label.
			return button.transform.GetChild (0).GetComponent<Text> ();
		}

		/// <summary>An auto-play checkbox over a footer button.</summary>
		static ImageCheck Check (Button button, string name, string tickName)
		{
			// The check sits 30 above its button, with its tick hidden.
			ImageCheck check = Add<ImageCheck> (button.gameObject, name, 0, 30);
			check.Tick = Add (check.gameObject, tickName, 0, 0, false);
			return check;
		}

		static GameObject PotPlaceholder (GameObject root, string name)
		{
			// A hidden copy of the pot whose value label starts at "0".
			GameObject g = Add (root, name, 0, 0, false);
			g.AddComponent<PotPanelPlaceholder> ().potValue = Label (g, name + "Value", "0", 0, 0);
			return g;
		}
	}
}
