/*
 * Runs the dealing phase of a hand. On entry it shows the pot, the footer and the table limits.
 * Set marks the dealer, gives each seat its cards and starts the dealing coroutine. That coroutine
 * takes the boot amount from every active player, animates the chips and three rounds of cards,
 * then shows the betting controls. For a valid user it also sends the start-game event. Exit hides
 * the limits view.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class SetDealerCardsState : BaseGameState
	{
		public const string INITIAL_AMOUNT = "SetDealerCardsState.InitialAmount";

		public SetDealerCardsState ()
		{
		}

		public override void Enter ()
		{
			base.Enter ();
			VLog.d ("SetDealerCardsState", "Enter");
			TableController.PotPanel.ShowPot();
			TableController.PotPanel.startShowPotAnimation ();
			TableController.ShowFooterview ();
			TableController.ShowGameLimitView (Game.MaxBlind, Game.MaxChaal, Game.BootAmount, Game.MaxPot);
		}

		public override void Exit ()
		{
			base.Exit ();
			VLog.d ("SetDealerCardsState", "Exit");
			TableController.HideGameLimitView ();
		}

		public void Set (List<GameCards> gameCards)
		{
			PlayerController dealerPlayer = PlayerContainer.Get (Game.DealerPos);
			if (dealerPlayer != null) {
				dealerPlayer.SetDealer (true);
			}

			foreach (var gameCard in gameCards) {
				PlayerContainer.Get (gameCard.Possition).SetCards (gameCard.Cards);
				PlayerContainer.Get (gameCard.Possition).SetFinalCards (gameCard.FinalCards);
			}

			// In Hukum mode the card image comes from the first entry, so gameCards must not be
			// empty then.
			if (GameType == GameType.HUKUM) {
				TableController.ShowHukumCard ();
				TableController.SetHukumCardImage (gameCards [ 0 ].HukumCard);
			}

			StartCoroutine (PlayDistributeCardAnimation ());
		}

		IEnumerator PlayDistributeCardAnimation ()
		{
			List<PlayerController> Players = PlayerContainer.GetActivePlayers ();
			for (int i = 0; i < Players.Count; i++) {
				decimal Score = Players [i].GetScore ();
				// The boot is deducted from each displayed score; for example, a score of 1000
				// with a boot of 10 becomes 990.
				decimal ModifiedScore = Score - Game.BootAmount;
				Players [i].SetScore (ModifiedScore);

				// Only the last player's chip move is awaited; the earlier ones run in parallel,
				// so all chips move together and the loop goes on after the last one.
				if (i == Players.Count - 1) {
					yield return StartCoroutine (Players [i].MoveChaalView (Game.BootAmount));
				} else {
					StartCoroutine (Players [i].MoveChaalView (Game.BootAmount));
				}
			}
			// The pot text animates by boot times player count; for example, a boot of 10 with 4
			// players gives 40, the same value later stored as chips on the table.
			yield return StartCoroutine (TableController.AnimateTextSet (Game.BootAmount * Players.Count, true));
			foreach (PlayerController Player in Players) {
				Player.ShowCardsPanel ();
				Player.HideCards ();
			}
			// Cards are dealt one at a time: three rounds (i = 0, 1, 2), each passing over every
			// player, and each move is awaited.
			for (int i = 0; i <= 2; i++) {
				for (int j = 0; j < Players.Count; j++) {
					yield return StartCoroutine (Players [ j ].MoveCard (i));
				}
			}

			Game.SetChipsOnTable (Game.BootAmount * Players.Count);
			TableController.ShowFooterview ();
			TableController.ShowChatButton ();
			TableController.ShowPackButton ();
			TableController.ShowChaalButton ();
			TableController.ShowChaalAmountView ();
			foreach (PlayerController Player in Players) {
				if (Player is MyPlayerController) {
					Player.ShowSeeCardsButton ();
				}
				Player.ShowState ();
			}
			if (PlayerContainer.isValidUser ()) {
				Controller.SendStartGameEvent ();
			}
		}
	}
}
