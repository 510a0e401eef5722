/*
 * Runs the end of a hand. On entry it plays the winner sound and starts an animation that
 * highlights the winner's seat, moves the pot to them, drops chips and credits their share. After
 * 2 more seconds it switches to the next-game wait state. Exit stops that animation and hides the
 * winner wheel.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class WinnerState : BaseGameState
	{
		Coroutine ShowAnimCoroutine;
		public WinnerState ()
		{
		}

		public override void Enter()
		{
			base.Enter();
			SoundManager.instance.StartAudioOtherWinnerSound ();
			ShowAnimCoroutine = StartCoroutine (ShowAnim ());
		}

		public override void Exit()
		{
			base.Exit();
			StopCoroutine (ShowAnimCoroutine);
			int WinnerPosition = Game.WinnerPosition;
			// -1 means no winner was recorded, so no seat is touched.
			if (WinnerPosition != -1) {
				PlayerController Player = PlayerContainer.Get (WinnerPosition);
				Player.HideWinnerWheal ();
			}
		}

		public override void PlayerJoin(int PlayerPos,int PhotonID){
			base.PlayerJoin (PlayerPos,PhotonID);
		}

		public override void PlayerLeft(int GlobalPosition){
			int WinnerPosition = Game.WinnerPosition;
			// The star animation is stopped only when the leaving player is the winner; the base
			// handling runs in every case.
			if (WinnerPosition == GlobalPosition) {
				PlayerController Player = PlayerContainer.Get (WinnerPosition);
				Player.HideStarAnim ();
			}
			base.PlayerLeft (GlobalPosition);
		}

		IEnumerator ShowAnim ()
		{
			int WinnerPosition = Game.WinnerPosition;
			if (WinnerPosition != -1) {
				PlayerController Player = PlayerContainer.Get (WinnerPosition);
				Player.PlayStarAnim ();
				Player.ShowWinnerWheal ();
				Player.PlayWinnerTextAnim ();
				StartCoroutine(Player.PlayWhiteWinnerAnim ());
				yield return StartCoroutine (TableController.AnimatePot (Player.AnimPotDest.transform.position, Game));
				yield return StartCoroutine( Player.PlayDropChips ());
				decimal Score = Player.GetScore ();
				decimal GameScore = Game.GetChipsOnTable ();
				Debug.Log ("GameScore::::::::::::::::::::::::::::"+GameScore);
				// A negative table total leaves the score as it was. Otherwise the share string is
				// parsed with the invariant culture, so "150.5" adds 150.5 on any device locale.
				if (GameScore < 0) {
					Player.SetScore (Score);
				} 
				else {
					Score += Convert.ToDecimal (Game.PlayerShareWonChip, CultureInfo.InvariantCulture);
					Player.SetScore (Score);
				}
			}
			// This wait runs even with no winner, so the state always moves on to
			// NextGameWaitState.
			yield return new WaitForSeconds (2);
			Controller.ChangeState<NextGameWaitState> ();
		}

		public void StartNextGame(){
			if (PlayerContainer.isValidUser ()) {
				Controller.SendGameCompleteEvent ();
			}
		}
	}
}
