/*
 * Runs a side-show request between two seats whose positions are copied from the game on entry.
 * The requesting client sees the "from" prompt, and the target sees the "to" prompt with its
 * betting buttons hidden. All clients see rings animate between the two seats, and a bot target is
 * rejected after 3 seconds. Accept, reject and time-up notifications go to the controller, which
 * later calls SideShowAccepted or SideShowRejected. Both of those run Stop to undo the prompts and
 * coroutines, and acceptance also reveals the cards before the accept event is sent.
 */
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class SideShowState :BaseGameState
	{
		public delegate void ActionFinish(int WinnerPosition);
		/// <summary>
		/// Seat positions of the requester and the target; they stay -1 until Enter copies them
		/// from the game.
		/// </summary>
		public int FromPlayerPos = -1;
		public int ToPlayerPos = -1;
		/// <summary>
		/// The local player's seat, compared with the two positions to choose which prompt this
		/// client shows in Enter and hides in Stop.
		/// </summary>
		public int MyPos = -1;
		Coroutine ProgressCoroutine;
		Coroutine RingsCoroutine;
		public SideShowState ()
		{
			
		}
		public override void Enter ()
		{
			base.Enter ();
			FromPlayerPos = Game.SideShowFrom;
			ToPlayerPos = Game.SideShowTo;

			MyPos = PlayerContainer.GetMyPosition ();
			
			PlayerController FromPlayer = PlayerContainer.Get (FromPlayerPos);
			PlayerController ToPlayer = PlayerContainer.Get (ToPlayerPos);
			// A client that is neither party gets no prompt, only the rings.
			if (MyPos == FromPlayerPos) {
				TableController.ShowSideshowFrom ();
				ProgressCoroutine = StartCoroutine (TableController.SideShowProgressFrom ());
			} 
			else if (MyPos == ToPlayerPos) {
				// The target must answer first, so its chaal and pack controls stay hidden until
				// Stop restores them.
				TableController.HideChaalAmountView ();
				TableController.HidePackButton ();
				TableController.HideChaalButton ();
				TableController.ShowSideShowTo ();
				ProgressCoroutine = StartCoroutine (TableController.SideShowProgressTo());
			}
			else {
			}
			// A bot never answers: this client rejects for it.
			if (ToPlayer != null && ToPlayer.IsBot) {
				StartCoroutine (RejectSideShowByBot ());
			}

			if (FromPlayer != null && ToPlayer != null) {	
				TableController.ShowRings ();
				RingsCoroutine = StartCoroutine (TableController.DiagonalYelloTranslate (FromPlayer.RingSource, ToPlayer.RingSource, 
					true, 0
				));
			}
		}

		public override void Exit ()
		{
			base.Exit ();
			Stop ();
		}

		IEnumerator RejectSideShowByBot(){
			// After 3 seconds the same handler as a manual reject runs, so the controller sees an
			// ordinary rejection.
			yield return new WaitForSeconds (3);
			RejectSideShowEvent (null, null);
		}

		public override void PlayerLeft (int GlobalPosition)
		{
			// Prompts and rings are cleared only when the leaving player is one of the two
			// parties; the base handling runs in every case.
			if (GlobalPosition == FromPlayerPos || GlobalPosition == ToPlayerPos) {
				Stop ();	
			}
			base.PlayerLeft (GlobalPosition);
		}

		/// <summary>
		/// Undoes Enter: it stops both coroutines and hides the rings and this client's prompt. The
		/// target also gets its chaal amount, chaal and pack controls back. It can run from Exit,
		/// PlayerLeft, SideShowRejected and SideShowAccepted.
		/// </summary>
		void Stop(){
			if (ProgressCoroutine != null) {
				StopCoroutine (ProgressCoroutine);
			}
			if (RingsCoroutine != null) {
				TableController.HideRings ();
				StopCoroutine (RingsCoroutine);
			}
			if (MyPos == FromPlayerPos) {
				TableController.HideSideShowFrom ();
			} 
			else if (MyPos == ToPlayerPos) {
				TableController.HideSideShowTo ();
				TableController.ShowChaalAmountView ();
				TableController.ShowChaalButton ();
				TableController.ShowPackButton ();
			}
		}
		protected override void AddListeners ()
		{
			base.AddListeners ();
			NotificationExtensions.AddObserver (this, AcceptSideShowEvent, "TableController.SideShowAccept");
			NotificationExtensions.AddObserver (this, RejectSideShowEvent, "TableController.SideshowReject");
			NotificationExtensions.AddObserver (this, SideShowTimesUpEvent, "TableController.SideShowTimeUp");
		}
		protected override void RemoveListeners ()
		{
			base.RemoveListeners ();
			NotificationExtensions.RemoveObserver (this, AcceptSideShowEvent, "TableController.SideShowAccept");
			NotificationExtensions.RemoveObserver (this, RejectSideShowEvent, "TableController.SideshowReject");
			NotificationExtensions.RemoveObserver (this, SideShowTimesUpEvent, "TableController.SideShowTimeUp");
		}
		void AcceptSideShowEvent(object sender,object args){
			Controller.AcceptSideShow ();
		}
		void RejectSideShowEvent(object sender,object args){
			Controller.RejectSideShow ();
		}
		/// <summary>
		/// Running out of time is handled exactly like a rejection.
		/// </summary>
		void SideShowTimesUpEvent(object sender,object args){
			Controller.RejectSideShow ();
		}
		public void SideShowRejected(){
			Stop ();
			// Only a valid user sends the cancel event; other clients just clear their own view.
			if (PlayerContainer.isValidUser ()) {
				Controller.SendSideShowCancelEvent ();
			}
		}
		public void SideShowAccepted(){
			Stop ();
			StartCoroutine (CompareCards ());
		}
		void PackPlayer(int PlayerPosition){
			PlayerContainer.PackPlayer (PlayerPosition);
			PlayerController PlayerController = PlayerContainer.Get (PlayerPosition);
			PlayerController.GetComponent<DisabledState> ().DeActiveState ();
			PlayerController.PlayerType = 1;
			PlayerController.ResetCardImages ();
			if (PlayerController != null) {
				if (PlayerPosition == MyPos) {
					PlayerController.HideSeeCardsButton ();
					PlayerController.HideSeeCardsobject ();
					PlayerController.ShowPackObject ();
					PlayerController.StartPackCardAnimation ();
					TableController.HidePackButton ();
					TableController.HideChaalAmountView ();
					TableController.HideChaalButton ();
					TableController.ShowGameLimitView (Game.MaxBlind, Game.MaxChaal, Game.BootAmount, Game.MaxPot);
				} else {
					PlayerController.HideSeeCardsobject ();
					PlayerController.ShowPackObject ();
					PlayerController.StartPackCardAnimation ();
				}
			}
		}

		/// <summary>
		/// Only the master client picks a winner. It builds two card sets, requester first and
		/// target second, and passes the winning position to the callback. Other clients only play
		/// the reveal animation.
		/// </summary>
		public IEnumerator CompareCards(ActionFinish ActionFinishInstance)
		{
			yield return null;	
			PlayerController FromPlayer = PlayerContainer.Get (FromPlayerPos);
			PlayerController ToPlayer = PlayerContainer.Get (ToPlayerPos);
			if (FromPlayerPos == MyPos || MyPos == ToPlayerPos) {
				FromPlayer.StartSeeCardAnimation ();
				ToPlayer.StartSeeCardAnimation ();
			}
			if (PhotonNetwork.isMasterClient) {
				CardContainer [ ] PlayerCards = new CardContainer [ 2 ];
				PlayerCards [ 0 ] = new CardContainer ();
				PlayerCards [ 1 ] = new CardContainer ();
				PlayerCards [ 0 ].Cards = FromPlayer.Cards;
				PlayerCards [ 0 ].Position = PlayerContainer.GetPosUsingPlayer (FromPlayer);
				PlayerCards [ 1 ].Cards = ToPlayer.Cards;
				PlayerCards [ 1 ].Position = PlayerContainer.GetPosUsingPlayer (ToPlayer);
				CardWinner Winner = CardGenerator.GetWinnerFinal (PlayerCards);
				yield return null;
				ActionFinishInstance (Winner.Position);
			}
		}
		public IEnumerator CompareCards()
		{
			yield return null;	
			PlayerController FromPlayer = PlayerContainer.Get (FromPlayerPos);
			PlayerController ToPlayer = PlayerContainer.Get (ToPlayerPos);
			// Cards are flipped on screen only on the two parties' clients.
			if (FromPlayerPos == MyPos || MyPos == ToPlayerPos) {
				FromPlayer.StartSeeCardAnimation ();
				ToPlayer.StartSeeCardAnimation ();
			}
			// Two seconds are left for the reveal before a valid user sends the accept event with
			// both positions.
			yield return new WaitForSeconds (2);
			if (PlayerContainer.isValidUser ()) {
				Controller.SendSideShowAcceptEvent (FromPlayerPos,ToPlayerPos);
			}
		}


		public delegate void AnimFinishDelegate();
	}
}
