using System;
using System.Collections.Generic;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace AssemblyCSharp.Tests
{
	/// <summary>
	/// The seats and the seat list under the first commit's table states, on a table built as the
	/// program builds it and driven the way the state machine drives it: Game fields and seats
	/// set, then ChangeState.
	/// </summary>
	public class SeatTests : EngineTest
	{
		readonly List<string> Errors = new List<string> ();
		TableController Table;
		GameStateController Controller;
		PlayerContainer Seats;

		TeenPattiGame Game { get { return Controller.Game; } }

		/// <summary>Builds the table, then runs the first frame: HiddenState.</summary>
		void Build ()
		{
			Application.RegisterLogCallback ((message, stack, type) => {
				if (type == LogType.Error || type == LogType.Exception)
					Errors.Add (message);
			});
			Singletons.Build ();
			Table = TableScene.Build ();
			Controller = Table.GetComponent<GameStateController> ();
			Seats = Table.GetComponent<PlayerContainer> ();
			Engine.Step ();
		}

		/// <summary>A hand at the given global positions (photon id = position + 1), the local player at me.</summary>
		void Deal (int me, params int[] globals)
		{
			Seats.SetMyPosition (me);
			foreach (int global in globals)
				Seats.SeatPlayer (global, global + 1);
		}

		[Theory]
		// Boot 10. The last bet comes with the turn data, as the server sends it ("" = no bet yet).
		[InlineData (0, "", "", -1, 1000, "10", "1K", true)]			// blind, no bet: the boot; MaxChaal -1 lets the max rise to the score
		[InlineData (1, "", "", 100, 1000, "20", "40", true)]			// seen, no bet: twice the boot
		[InlineData (0, "blind", "40", 100, 1000, "40", "80", true)]	// blind after a blind bet: the same
		[InlineData (1, "blind", "40", 100, 1000, "80", "100", true)]	// seen after a blind bet: double, the max capped at MaxChaal
		[InlineData (0, "seen", "30", 100, 1000, "15", "30", true)]	// blind after a seen bet: half
		[InlineData (1, "seen", "30", 100, 1000, "30", "60", true)]	// seen after a seen bet: the same
		[InlineData (0, "", "", -1, 15, "10", "10", true)]			// a score between min and max: only the min
		[InlineData (0, "", "", -1, 5, "10", "10", false)]			// a score below the min: only pack
		public void MyTurnOffersTheStakeRange (int chaalType, string status, string stake, int maxChaal, int score, string min, string max, bool canChaal)
		{
			Build ();
			Deal (1, 0, 1, 3);
			PlayerController me = Seats.GetMePlayer ();
			me.ChaalType = chaalType;
			me.SetScore (score);
			Game.BootAmount = 10;
			Game.MaxChaal = maxChaal;
			Game.PlayerTurnPosition = 1;
			Game.PlayerTurnData = new PlayerTurnData { Time = 30, ChalValue = stake, LastChalStatus = status };

			Controller.ChangeState<MyTurn> ();

			Assert.Equal (min, Table.ChaalAmountText.text);
			// Plus doubles the stake up to the max, then greys out.
			for (int i = 0; i < 10 && Table.PlusAmountButton.GetComponent<Image> ().sprite != Table.PlusSpriteGrey; i++)
				Table.PlusAmountButton.onClick.Invoke ();
			Assert.Equal (max, Table.ChaalAmountText.text);
			Assert.Equal (canChaal, Table.ChaalButton.interactable);
			Assert.Equal (canChaal, Table.ShowButton.interactable);
			Assert.Equal (canChaal, Table.HammerViewButton.interactable);
			Assert.True (Table.PackButton.interactable);
			Assert.Empty (Errors);
		}

		[Fact]
		public void TheTurnTimerEndsTheTurnOnceItsTimeHasRun ()
		{
			Build ();
			Deal (0, 0, 1, 2);
			Game.PlayerTurnPosition = 2;
			Game.PlayerTurnData = new PlayerTurnData { Time = 2 };
			int ends = 0;
			Action<object, object> count = (sender, args) => ends++;
			this.AddObserver (count, PlayerController.WAVE_ANIM_END);

			Controller.ChangeState<Player2TurnState> ();
			Engine.RunFrames (59);
			int before = ends;
			Assert.True (Seats.Get (2).WaveImage.fillAmount > 0.95f);
			Engine.Step ();
			this.RemoveObserver (count, PlayerController.WAVE_ANIM_END);

			Assert.Equal (0, before);
			Assert.Equal (1, ends);
			Assert.Empty (Errors);
		}

		[Fact]
		public void PackStateTakesTheSeatOutOfTheHand ()
		{
			Build ();
			Deal (3, 0, 1, 2, 3);
			Game.PackedPlayerPosition = 2;

			Controller.ChangeState<PackState> ();

			PlayerController packed = Seats.Get (2);
			Assert.Equal ("Seat4", packed.name);
			Assert.DoesNotContain (packed, Seats.GetActivePlayers ());
			Assert.Equal (3, Seats.GetActivePlayers ().Count);
			Assert.True (packed.PackObject.activeSelf);
			Assert.True (packed.GetComponent<DisabledState> ().DisabledView.activeSelf);
			Assert.Equal (1, Seats.FindPreviousPlayer (3));
			Assert.Equal (3, Seats.FindPreviousPlayer (0));
			Seats.PackPlayer (1);
			Seats.PackPlayer (3);
			Assert.Equal (-1, Seats.FindPreviousPlayer (0));
			Assert.True (Seats.isValidUser ());
			Assert.Empty (Errors);
		}

		[Theory]
		[InlineData (GameType.NORMAL_TABLE, null)]
		[InlineData (GameType.PRIVATE_TABLE, "AB12")]
		public void HiddenStateShowsOnlyTheLocalPlayer (GameType type, string inviteCode)
		{
			PlayerConfig.SavePlayerData (new PlayerDataModel { UserID = "u7", UserName = "Asha", Chips = "2500" });
			Build ();
			Deal (2, 0, 2, 4);
			Controller.ChangeState<SetPlayersState> ();
			GameController.Instance.TypeOfGame = type;
			GameController.Instance.RoomName = "u7_AB12";
			Assert.Equal (3, Array.FindAll (Seats.Players, p => p.gameObject.activeSelf).Length);
			PlayerController me = Seats.GetMePlayer ();
			me.SetDealer (true);
			me.ShowChaalAmountView (100, 1);

			Controller.ChangeState<HiddenState> ();

			Assert.Equal (new[] { true, false, false, false, false }, Array.ConvertAll (Seats.Players, p => p.gameObject.activeSelf));
			Assert.Empty (Seats.GetActivePlayers ());
			Assert.False (Seats.isValidUser ());
			Assert.False (me.DealerView.activeSelf || me.ChaalAmountView.activeSelf);
			Assert.Equal ("Asha", me.NameText.text);
			Assert.Equal ("2.5K", me.ScoreText.text);
			Assert.Contains ("NextGameMessage text=\"Please Wait...\"", Engine.Screen ());
			Assert.Equal (inviteCode != null, Table.InvitePanel.activeSelf);
			Assert.Equal (inviteCode ?? "", Table.InviteNumberText.text);
			Assert.Empty (Errors);
		}
	}
}
