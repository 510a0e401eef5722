/*
 * Drives the whole program from launch through guest login into a live table, then steps the
 * engine frame by frame and checks the state machine's current state, the screen dump, the room
 * properties and the seat data. Join must run first: it sets the environment settings that
 * Program.Start reads and records the GameStateController and PlayerContainer that every helper
 * reads. Until advances simulated frames until a condition holds or its time budget runs out, and
 * In<T> is its usual condition. Remote clients joined by JoinFriend and moved by Chaal join the
 * bots, and Loser predicts a comparison from the dealt cards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Example;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
	/// <summary>From the start: guest login, the table joined, hands against the stand-in's bots (deal
	/// fixed by TABLE_SEED). The player is seat 0 and deals first, so bots 1 and 2 move first.</summary>
	public class TableFlowTests : EngineTest
	{
		/// <summary>
		/// Filled by the log callback that Join registers only once the table exists, so errors
		/// logged during login are not collected; each test ends by asserting it is empty.
		/// </summary>
		readonly List<string> Errors = new List<string> ();
		/// <summary>
		/// Null until Join finds the table object, so In&lt;T&gt;, Loser and the Seats assertions
		/// all depend on Join having run.
		/// </summary>
		GameStateController Machine;
		PlayerContainer Seats;

		/// <summary>
		/// A null bots or turnTime leaves that setting to the program's own default, while
		/// TABLE_SEED is set to "1" on every call so the deal repeats from run to run.
		/// </summary>
		void Join (string type, string bots = null, string turnTime = null)
		{
			// Setting a variable to null deletes it, which keeps a value left by an earlier test
			// from carrying over; FB_ACCOUNT is always removed.
			foreach (string[] setting in new[] { new[] { "TABLE_SEED", "1" }, new[] { "TABLE_BOTS", bots }, new[] { "TABLE_TURN_TIME", turnTime }, new[] { "FB_ACCOUNT", null } })
				Environment.SetEnvironmentVariable (setting [0], setting [1]);
			Program.Start (type);
			// Ten simulated seconds let the login screen come up before the guest button is
			// clicked.
			Engine.RunSeconds (10);
			Assert.True (Engine.Click ("GuestLoginButton"));
			Assert.True (Until (() => GameObject.Find ("Table") != null, 5));
			Application.RegisterLogCallback ((text, stack, kind) => { if (kind == LogType.Error || kind == LogType.Exception) Errors.Add (text); });
			Machine = GameObject.Find ("Table").GetComponent<GameStateController> ();
			Seats = Machine.GetComponent<PlayerContainer> ();
		}

		/// <summary>
		/// Time is counted in simulated frame time, not wall-clock time. The condition is checked
		/// before each step and once more after the loop, so a condition met on the very last step
		/// still returns true.
		/// </summary>
		static bool Until (Func<bool> done, float seconds = 60)
		{
			for (float t = 0; t < seconds && !done (); t += Engine.FrameTime)
				Engine.Step ();
			return done ();
		}

		/// <summary>
		/// An "is" check, so a state derived from T also counts as T.
		/// </summary>
		bool In<T> () where T : State { return Machine.CurrentState is T; }

		/// <summary>A second client, "Friend" with 5000 chips, joins the player's room by its name.</summary>
		static RemoteClient JoinFriend ()
		{
			// Up to one second for the local client to be in a room, whose name and lobby the
			// friend then joins. The JSON profile property is what the table reads for the seat's
			// name and chips, shown as "Friend" and "5K".
			Assert.True (Until (() => PhotonNetwork.room != null, 1));
			RemoteClient friend = new RemoteClient ();
			friend.Player.SetCustomProperties (new ExitGames.Client.Photon.Hashtable { { "profile", "{\"UserName\":\"Friend\",\"Chips\":\"5000\"}" } });
			friend.JoinOrCreateRoom (PhotonNetwork.room.name, PhotonNetwork.room.Lobby);
			return friend;
		}

		/// <summary>With one bot: Friend (seat 2, and seat 3 when two are asked for) joins mid-hand,
		/// the player packs, and in the next hand the bot deals and seat 2 moves first.</summary>
		RemoteClient[] FriendsInTheNextHand (int count)
		{
			Join ("normal", "1");
			Assert.True (Until (In<MyTurn>));
			RemoteClient[] friends = new RemoteClient[count];
			for (int i = 0; i < count; i++)
				friends [i] = JoinFriend ();
			// The && chain stops at the first failure, so the waits run only if the pack click
			// succeeded. Packing leaves only the bot in the hand, which ends it.
			Assert.True (Engine.Click ("PackButton") && Until (In<NextGameWaitState>) && Until (In<Player2TurnState>));
			return friends;
		}

		RemoteClient FriendInTheNextHand ()
		{
			return FriendsInTheNextHand (1) [0];
		}

		static void Chaal (RemoteClient friend, string value, int type = 0)
		{
			// Type 0 is a blind move and 1 a seen one, matching ChaalType on the local seat.
			friend.RaiseEvent (TableEvents.CHAAL, JsonUtility.ToJson (new TableMove { Value = value, Type = type }));
		}

		/// <summary>
		/// Kept as text, so tests compare it as text or parse it.
		/// </summary>
		static string Pot { get { return (string)PhotonNetwork.room.customProperties ["PotValue"]; } }

		int Loser (int from, int to)
		{
			CardContainer[] hands = { new CardContainer { Cards = Seats.Get (from).Cards, Position = from }, new CardContainer { Cards = Seats.Get (to).Cards, Position = to } };
			// The loser is whichever seat GetWinnerFinal does not return. For example, if seat 0
			// wins, Loser (0, 1) gives 1.
			return CardGenerator.GetWinnerFinal (hands).Position == from ? to : from;
		}

		/// <summary>Sees and chaals on the first turn; seat 1 then asks the player a side-show.</summary>
		void SeeChaalAndGetASideShowRequest ()
		{
			// Seeing before the chaal makes the player seen, so the stake is a seen one.
			Assert.True (Until (In<MyTurn>) && Engine.Click ("SeeCardsButton") && Engine.Click ("ChaalButton"));
			Assert.True (Until (In<SideShowState>));
			Assert.Equal (new[] { 1, 0 }, new[] { Machine.Game.SideShowFrom, Machine.Game.SideShowTo });
			Assert.Contains ("SideAccept", Engine.Screen ());
		}

		[Fact]
		public void AHandTakesTheBootFromEachSeatDealsThreeCardsEachAndRunsTheFirstTimer ()
		{
			Join ("normal");
			Assert.True (Until (In<SetDealerCardsState>));
			// Every limit is a multiple of the boot of 100: max blind 8 times, max chaal 64 times,
			// max pot 1024 times.
			foreach (string limit in new[] { "MaxBlindText text=\"800\"", "MaxChaalText text=\"6.4K\"", "BootAmountText text=\"100\"", "MaxPotText text=\"102.4K\"" })
				Assert.Contains (limit, Engine.Screen ());
			Assert.True (Until (In<Player1TurnState>));
			// 300 is the boot of 100 from each of the three seats; the player's 9900 is 10000 less
			// that boot.
			Assert.Equal (new[] { "300", "300" }, new[] { Pot, Machine.GetComponent<TableController> ().TableChips.text });
			Assert.Equal (3, Seats.GetActivePlayers ().Count);
			for (int seat = 0; seat < 3; seat++) {
				Assert.Equal (3, Seats.Get (seat).Cards.Length);
				Assert.Contains ("Seat" + seat + "Card2 sprite=card_back", Engine.Screen ());
			}
			Assert.Equal (9900m, Seats.GetMePlayer ().GetScore ());
			Engine.RunSeconds (0.5f);
			Assert.True (Seats.Get (1).WaveImage.fillAmount > 0);
			Assert.Empty (Errors);
		}

		[Fact]
		public void ChaalPaysTheStakeThePlayerPacksAndTheLastPlayerWinsThePotThenTheNextHandStarts ()
		{
			Join ("normal");
			Assert.True (Until (In<MyTurn>));
			TableController table = Machine.GetComponent<TableController> ();
			// 700 is the 300 in boots plus the two bots' moves ahead of the player; a blind chaal
			// stakes the boot of 100.
			Assert.Equal (new[] { "Blind", "100", "700" }, new[] { table.ChaalButtonText.text, table.ChaalAmountText.text, Pot });
			Assert.True (Engine.Click ("ChaalButton") && Until (In<Player1TurnState>));
			Assert.Equal (new[] { "800", "800" }, new[] { Pot, table.TableChips.text });
			Assert.Equal (9800m, Seats.GetMePlayer ().GetScore ());
			Assert.True (Until (In<MyTurn>));
			// The pot text keeps the full number, while the table chips shorten it to "1.2K" from
			// a thousand up.
			Assert.Equal (new[] { "1200", "1.2K" }, new[] { Pot, table.TableChips.text });
			Assert.True (Engine.Click ("PackButton") && Until (In<PackState>));
			Assert.Contains ("Seat0Packed", Engine.Screen ());
			Assert.True (Until (In<WinnerState>));
			PlayerController winner = Seats.Get (Machine.Game.WinnerPosition);
			decimal before = winner.GetScore ();
			Assert.Equal (Pot, Machine.Game.PlayerShareWonChip);
			Assert.True (Until (In<NextGameWaitState>));
			Assert.Equal (before + decimal.Parse (Pot), winner.GetScore ());
			// Measured from entering NextGameWaitState, the wait lasts at least 4.8 seconds and
			// ends within 0.5 more; the dealer then moves from seat 0 to seat 1.
			Engine.RunSeconds (4.8f);
			Assert.True (In<NextGameWaitState> ());
			Assert.True (Until (In<SetDealerCardsState>, 0.5f));
			Assert.Equal (1, Machine.Game.DealerPos);
			Assert.Empty (Errors);
		}

		[Fact]
		public void ABootChosenInTheBootAmountPopupIsTheBootOfTheNextHand ()
		{
			Join ("normal");
			Assert.True (Until (In<MyTurn>) && Engine.Click ("BootAmountButton"));
			Engine.Step ();
			Assert.True (Engine.Drag ("BootAmountSlider", 300) && Engine.Click ("BootAmountOkButton"));
			Assert.True (Engine.Click ("PackButton") && Until (In<NextGameWaitState>) && Until (In<SetDealerCardsState>));
			Assert.Contains ("BootAmountText text=\"300\"", Engine.Screen ());
			Assert.Empty (Errors);
		}

		[Fact]
		public void TheTurnTimerRunningOutPacksThePlayer ()
		{
			Join ("normal", null, "2");
			Assert.True (Until (In<MyTurn>));
			// TABLE_TURN_TIME "2" makes the turn two seconds long; once it has run, the player is
			// packed within half a second and two seats stay in.
			Engine.RunSeconds (2);
			Assert.True (Until (In<PackState>, 0.5f));
			Assert.Equal (0, Machine.Game.PackedPlayerPosition);
			Assert.Equal (2, Seats.GetActivePlayers ().Count);
			Assert.Empty (Errors);
		}

		[Fact]
		public void SeeCardsTurnsThePlayerSeenAndDoublesTheStake ()
		{
			Join ("normal");
			Assert.True (Until (In<MyTurn>) && Engine.Click ("SeeCardsButton"));
			TableController table = Machine.GetComponent<TableController> ();
			// Seen, the stake doubles from the boot of 100 to 200 and the button reads "Chaal".
			Assert.Equal (new[] { "Chaal", "200", "Seen" }, new[] { table.ChaalButtonText.text, table.ChaalAmountText.text, Seats.GetMePlayer ().StateText.text });
			Assert.Contains ("Seat0Card0 sprite=cards/" + Seats.GetMePlayer ().Cards [0].Number, Engine.Screen ());
			Assert.Empty (Errors);
		}

		[Fact]
		public void WithTwoLeftShowComparesTheHandsAndTheBetterOneWins ()
		{
			Join ("normal", "1");
			Assert.True (Until (In<MyTurn>));
			Assert.Contains ("ShowButtonText text=\"Show\"", Engine.Screen ());
			int loser = Loser (0, 1), index = Seats.GetMePlayer ().transform.GetSiblingIndex ();
			Assert.True (Engine.Click ("ShowButton") && Until (In<WinnerState>));
			// Only seats 0 and 1 play, so the winner is the seat that is not the loser.
			Assert.Equal (1 - loser, Machine.Game.WinnerPosition);
			Assert.True (Until (In<NextGameWaitState>));
			// The local seat keeps its place among its siblings after the hand.
			Assert.Equal (index, Seats.GetMePlayer ().transform.GetSiblingIndex ());
			Assert.Empty (Errors);
		}

		[Theory]
		[InlineData ("SideAccept")]
		[InlineData ("SideShowReject")]
		[InlineData (null)]
		public void ABotsSideShowRequestIsAcceptedToPackTheWeakerHandOrRejected (string answer)
		{
			Join ("normal");
			SeeChaalAndGetASideShowRequest ();
			int loser = Loser (1, 0);
			if (answer != null)
				Assert.True (Engine.Click (answer));
			else
				Engine.RunSeconds (11);
			if (answer == "SideAccept")
				Assert.True (Until (In<PackState>) && loser == Machine.Game.PackedPlayerPosition);
			else
				Assert.True (Until (In<Player2TurnState>, 1) && Seats.GetActivePlayers ().Count == 3);
			Assert.Empty (Errors);
		}

		[Fact]
		public void ASideShowToABotIsRejectedAfterThreeSeconds ()
		{
			Join ("normal");
			SeeChaalAndGetASideShowRequest ();
			Assert.True (Engine.Click ("SideShowReject") && Until (In<MyTurn>));
			Assert.Contains ("ShowButtonText text=\"Side Show\"", Engine.Screen ());
			Assert.True (Engine.Click ("ShowButton") && Until (In<SideShowState>));
			Assert.Equal (new[] { 0, 2 }, new[] { Machine.Game.SideShowFrom, Machine.Game.SideShowTo });
			// The bot's rejection is expected between 2.8 and 3.3 seconds after the request; the
			// turn then goes to seat 1 with all three seats still in.
			Engine.RunSeconds (2.8f);
			Assert.Contains ("SideShowFromView", Engine.Screen ());
			Assert.True (Until (In<Player1TurnState>, 0.5f));
			Assert.DoesNotContain ("SideShowFromView", Engine.Screen ());
			Assert.Equal (3, Seats.GetActivePlayers ().Count);
			Assert.Empty (Errors);
		}

		[Fact]
		public void WhenTheSeenPlayerBeforeMeLeavesAndABlindOneIsBeforeMeNowNoSideShowIsOffered ()
		{
			RemoteClient[] friends = FriendsInTheNextHand (2);
			// Friend seats are 2 and 3, and seat 2 moves first: it chaals blind, then seat 3 sees
			// and chaals 200 seen.
			Chaal (friends [0], "100");
			Assert.True (Until (In<Player3TurnState>));
			friends [1].RaiseEvent (TableEvents.SEEN, null);
			Chaal (friends [1], "200", 1);
			Assert.True (Until (In<MyTurn>) && Engine.Click ("SeeCardsButton"));
			Engine.RunSeconds (0.2f);
			Assert.Contains ("ShowButtonText text=\"Side Show\"", Engine.Screen ());
			// Once seat 3 leaves, the seat before the player is the blind seat 2, so no side show
			// is offered and the button can't be clicked.
			friends [1].LeaveRoom ();
			Engine.RunSeconds (0.2f);
			Assert.False (Engine.Click ("ShowButton"));
			Assert.Empty (Errors);
		}

		[Fact]
		public void AHammerFliesToTheTargetComparesAndPacksTheWeakerHand ()
		{
			Join ("normal");
			SeeChaalAndGetASideShowRequest ();
			Assert.True (Engine.Click ("SideShowReject") && Until (In<MyTurn>));
			// The hammer compares the player's hand with seat 2's and packs the weaker one.
			int loser = Loser (0, 2);
			Assert.True (Engine.Click ("HammerViewButton"));
			Assert.Equal (15, Seats.GetMePlayer ().Hammers);
			Assert.True (Until (() => Seats.Get (0).HammerView.activeSelf));
			Assert.True (Until (() => Seats.Get (2).HammerView.activeSelf, 2));
			Assert.False (Seats.Get (0).HammerView.activeSelf);
			Assert.True (Until (In<PackState>) && loser == Machine.Game.PackedPlayerPosition);
			Assert.Empty (Errors);
		}

		[Fact]
		public void APrivateTableShowsItsInviteCodeAndInviteSharesIt ()
		{
			Join ("private");
			Assert.True (Until (In<SetDealerCardsState>));
			// The invite code is the part of the room name after the underscore.
			string code = PhotonNetwork.room.name.Split ('_') [1];
			Assert.Contains ("InviteNumberText text=\"" + code + "\"", Engine.Screen ());
			Engine.Click ("InviteButton");
			Assert.EndsWith ("Use my Code " + code, Machine.GetComponent<NativeShare> ().LastShared);
			Assert.Empty (Errors);
		}

		[Fact]
		public void APlayerJoiningMidHandShowsTheNameAndChipsOfItsProfile ()
		{
			Join ("normal");
			Assert.True (Until (In<Player1TurnState>));
			JoinFriend ();
			Assert.True (Until (() => Seats.Get (3).gameObject.activeSelf, 1));
			Assert.Equal (new[] { "Friend", "5K" }, new[] { Seats.Get (3).NameText.text, Seats.Get (3).ScoreText.text });
			Assert.Empty (Errors);
		}

		[Fact]
		public void PastTheMaxBlindMyTurnMakesMeSeenSoAnAutoChaalStakesSeen ()
		{
			RemoteClient friend = FriendInTheNextHand ();
			// Clicking Chaal while seat 2 has the turn arms an automatic chaal for the player's
			// next turn.
			Assert.True (Engine.Click ("ChaalButton"));
			Chaal (friend, "800");
			Assert.True (Until (In<MyTurn>));
			PlayerController me = Seats.GetMePlayer ();
			Assert.Equal (new[] { "1", "Chaal", "Seen" }, new[] { me.ChaalType.ToString (), Machine.GetComponent<TableController> ().ChaalButtonText.text, me.StateText.text });
			Assert.Contains ("Seat0Card0 sprite=cards/" + me.Cards [0].Number, Engine.Screen ());
			Assert.DoesNotContain ("Seat0SeeCards", Engine.Screen ());
			Assert.True (Until (In<Player1TurnState>));
			// The friend's blind 800 reaches the max blind, so the player turns seen and a seen
			// move after a blind one doubles it: 1600.
			Assert.Equal (new[] { "1600", "seen" }, new[] { Machine.Game.PlayerTurnData.ChalValue, Machine.Game.PlayerTurnData.LastChalStatus });
			Assert.Empty (Errors);
		}

		[Fact]
		public void PastTheMaxBlindAnAutoChaalIAmShortOfTheSeenStakeForIsNotSent ()
		{
			RemoteClient friend = FriendInTheNextHand ();
			Assert.True (Engine.Click ("ChaalButton"));
			// 1000 chips are short of the 1600 seen stake, so the armed chaal is not sent and the
			// score stays put.
			Seats.GetMePlayer ().SetScore (1000);
			Chaal (friend, "800");
			Assert.True (Until (In<MyTurn>));
			Engine.RunSeconds (1);
			Assert.True (In<MyTurn> () && Seats.GetMePlayer ().GetScore () == 1000);
			Assert.Empty (Errors);
		}

		[Fact]
		public void UnderACommaLocaleAFractionalStakeIsReadAndSentWithItsPoint ()
		{
			RemoteClient friend = FriendInTheNextHand ();
			CultureInfo culture = CultureInfo.CurrentCulture;
			// de-DE writes the decimal separator as a comma, so "150.5" must be read and sent with
			// its point; the finally block puts the culture back for later tests.
			CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo ("de-DE");
			try {
				Chaal (friend, "150.5");
				Assert.True (Until (In<MyTurn>));
				TableController table = Machine.GetComponent<TableController> ();
				// 450.5 is the 300 in boots plus the friend's 150.5; a blind chaal after a blind
				// one stakes the same, giving a pot of 601.
				Assert.Equal (new[] { "450.5", "150.5" }, new[] { table.TableChips.text, table.ChaalAmountText.text });
				Assert.True (Engine.Click ("ChaalButton") && Until (In<Player1TurnState>));
				Assert.Equal (601m, decimal.Parse (Pot, CultureInfo.InvariantCulture));
			} finally {
				CultureInfo.CurrentCulture = culture;
			}
			Assert.Empty (Errors);
		}

		[Fact]
		public void APlayerLeavingOffTurnWithOneLeftEndsTheHandForThatOne ()
		{
			RemoteClient friend = FriendInTheNextHand ();
			Chaal (friend, "100");
			Assert.True (Until (In<MyTurn>) && Engine.Click ("PackButton") && Until (In<Player1TurnState>));
			friend.LeaveRoom ();
			Assert.True (Until (In<WinnerState>, 1));
			// With the player packed and the friend gone, the bot at seat 1 wins the 300 in boots
			// plus the friend's 100.
			Assert.Equal (new[] { "1", "400" }, new[] { Machine.Game.WinnerPosition.ToString (), Machine.Game.PlayerShareWonChip });
			Assert.True (Until (In<SetDealerCardsState>));
			Assert.Empty (Errors);
		}

		[Fact]
		public void AtTheMaxPotTheHandsLeftShowDownAndTheBestTakesThePot ()
		{
			Join ("normal", "3");
			Assert.True (Until (In<MyTurn>) && Engine.Click ("PackButton"));
			// With three bots the hand can run long, so up to 1200 simulated seconds are allowed
			// for the pot to reach the 102400 max.
			Assert.True (Until (In<WinnerState>, 1200));
			Assert.True (decimal.Parse (Pot) >= 102400);
			CardContainer[] hands = Array.ConvertAll (new[] { 1, 2, 3 }, seat => new CardContainer { Cards = Seats.Get (seat).Cards, Position = seat });
			Assert.Equal (CardGenerator.GetWinnerFinal (hands).Position, Machine.Game.WinnerPosition);
			Assert.True (Until (In<SetDealerCardsState>));
			Assert.Empty (Errors);
		}

		[Fact]
		public void OnAPrivateTableTheNextHandStartsFromTheChipsTheLastEndedWith ()
		{
			Join ("private", "1");
			Assert.True (Until (In<MyTurn>) && Engine.Click ("SeeCardsButton") && Engine.Click ("ShowButton"));
			Assert.True (Until (In<NextGameWaitState>));
			decimal chips = Seats.GetMePlayer ().GetScore ();
			Assert.True (Until (In<SetDealerCardsState>));
			// The next hand starts from the chips this one ended with, less the boot of 100.
			Assert.Equal (chips - 100, Seats.GetMePlayer ().GetScore ());
			Assert.Empty (Errors);
		}
	}
}
