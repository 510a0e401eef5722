/*
 * Runs one player's turn. On entry it reads the turn position from the game, shows that player's
 * wave view and runs its countdown animation for the turn time. The Play methods for chaal, show,
 * side show and hammer all first end the turn visuals with Stop. Each then adds the bet to the
 * chips on the table, records it as the previous stack and type, deducts it from the turn player's
 * score and animates the chips. Only after that does it call the optional finish callback. Exit
 * also runs Stop, so the turn's coroutines end with the state.
 */
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class TurnBaseState : BaseGameState
	{
		public const string OTHER_TURN_TIME_COMPLETE = "OtherTurn.TimeComplete";
		/// <summary>
		/// Seat whose turn it is; -1 means the game reported no turn, and then Enter and Stop leave
		/// all player views alone.
		/// </summary>
		public int PlayerPosition = -1;
		Coroutine WaveCoroutine;
		Coroutine BotLogicCoroutine;
		Coroutine NamePlateMoveCoroutine;
		Coroutine RotateCoroutine;
		decimal MaxChaal;
		decimal MinChaal;
		decimal CurrentChaal;

		public TurnBaseState ()
		{

		}

		public override void Enter ()
		{
			base.Enter ();
			// Cleared on each entry so Stop never halts a coroutine handle kept from an earlier
			// turn.
			BotLogicCoroutine = null;
			VLog.d ("TurnBaseState", "Enter");
			PlayerPosition = Game.GetPlayerTurnPosition ();
			if (PlayerPosition != -1) {
				PlayerController Player = PlayerContainer.Get (PlayerPosition);
				Player.ShowWaveView ();
				WaveCoroutine = StartCoroutine (Player.RunWaveAnim (Game.PlayerTurnData.Time));
			}
		}

		public override void Exit ()
		{
			base.Exit ();
			VLog.d ("TurnBaseState", "Exit");
			Stop();
		}

		protected override void AddListeners ()
		{
			base.AddListeners ();
			NotificationExtensions.AddObserver (this, ChallLimtCross, "MyTurn.ChallLimitCross");
		}

		protected override void RemoveListeners ()
		{
			base.RemoveListeners ();
			NotificationExtensions.RemoveObserver (this, ChallLimtCross, "MyTurn.ChallLimitCross");
		}

		public void ChallLimtCross (object sender, object args)
		{
		}

		public override void PlayerLeft (int GlobalPosition)
		{
			base.PlayerLeft (GlobalPosition);
		}

		IEnumerator WaitForTurnTime ()
		{
			yield return new WaitForSeconds (10);
			NotificationExtensions.PostNotification (this, OTHER_TURN_TIME_COMPLETE);
		}

		/// <summary>
		/// Each coroutine handle is stopped only if it is set, and the background reset runs after
		/// the animations are halted.
		/// </summary>
		void Stop(){
			PlayerController PlayerController = null;
			if (PlayerPosition != -1) {
				PlayerController = PlayerContainer.Get (PlayerPosition);
				PlayerController.StopAnimation ();
				PlayerController.HideWaveView ();
			}
			if (BotLogicCoroutine != null) {
				StopCoroutine (BotLogicCoroutine);
			}
			if (WaveCoroutine != null) {
				StopCoroutine (WaveCoroutine);
			}
			if (NamePlateMoveCoroutine != null) {
				StopCoroutine (NamePlateMoveCoroutine);
			}
			if (RotateCoroutine != null) {
				StopCoroutine (RotateCoroutine);
			}
			if (PlayerController != null) {
				PlayerController.ResetBackgroundImage ();
			}
		}

		public IEnumerator PlayChaal (decimal ChaalValue, int ChaalType, Delegates.ActionFinish ActionFinish = null)
		{
			// Stop runs first so the countdown animation ends before any chips move.
			Stop ();		
			decimal ChaalOnTable = Game.GetChipsOnTable ();
			// The table total grows by the bet; for example, 40 on the table plus a chaal of 20
			// gives 60.
			ChaalOnTable += ChaalValue;
			Game.SetChipsOnTable (ChaalOnTable);
			Game.PreviousStack = ChaalValue;
			Game.PreviousChaalType = ChaalType;
			PlayerController Player = PlayerContainer.Get (PlayerPosition);
			// If there is no turn player, the score and chip animations are skipped, but the table
			// total and previous stack are already updated and the callback still runs.
			if (Player != null) {
				Player.ShowChaalAmountView (ChaalValue,ChaalType);
				Player.PreviousChaal = ChaalValue;
				decimal Score = Player.GetScore ();
				Player.SetScore (Score - ChaalValue );
				// The chip move and the pot text animation run in sequence, and the callback waits
				// for both.
				yield return StartCoroutine (Player.MoveChaalView (ChaalValue));
				yield return StartCoroutine (TableController.AnimateTextSet(ChaalValue, true));	
			}
			if (ActionFinish != null) {
				ActionFinish ();
			}
		}

		public IEnumerator PlayShow (decimal ChaalValue, int ChaalType, int From, int To, Delegates.ActionFinish ActionFinish = null)
		{
			Stop ();		
			decimal ChaalOnTable = Game.GetChipsOnTable ();
			ChaalOnTable += ChaalValue;
			Game.SetChipsOnTable (ChaalOnTable);
			Game.PreviousStack = ChaalValue;	
			Game.PreviousChaalType = ChaalType;
			PlayerController FromPlayer = PlayerContainer.Get (From);
			PlayerController ToPlayer = PlayerContainer.Get (To);
			// The amount label goes on the From seat, while the score deduction and chip animation
			// use the turn player at PlayerPosition.
			FromPlayer.ShowChaalAmountView (ChaalValue,ChaalType);
			PlayerController Player = PlayerContainer.Get (PlayerPosition);
			if (Player != null) {
				Player.PreviousChaal = ChaalValue;
				decimal Score = Player.GetScore ();
				Player.SetScore (Score - ChaalValue );
				yield return StartCoroutine (Player.MoveChaalView (ChaalValue));
				yield return StartCoroutine (TableController.AnimateTextSet(ChaalValue, true));	
				// After the pot text, the From player's show animation runs with the To player's
				// ShowView before the callback.
				yield return StartCoroutine (FromPlayer.ShowViewAnim (ToPlayer.ShowView));
			}
			if (ActionFinish != null) {
				ActionFinish ();
			}
		}

		public IEnumerator PlaySideShow (decimal ChaalValue, int ChaalType, int From, int To, Delegates.ActionFinish ActionFinish = null)
		{
			Stop ();		
			decimal ChaalOnTable = Game.GetChipsOnTable ();
			ChaalOnTable += ChaalValue;
			Game.SetChipsOnTable (ChaalOnTable);
			Game.PreviousStack = ChaalValue;	
			Game.PreviousChaalType = ChaalType;
			PlayerController FromPlayer = PlayerContainer.Get (From);
			// Same flow as PlayShow but it ends after the pot text animation, with no show
			// animation.
			FromPlayer.ShowChaalAmountView (ChaalValue,ChaalType);
			PlayerController Player = PlayerContainer.Get (PlayerPosition);
			if (Player != null) {
				Player.PreviousChaal = ChaalValue;
				decimal Score = Player.GetScore ();
				Player.SetScore (Score - ChaalValue );
				yield return StartCoroutine (Player.MoveChaalView (ChaalValue));
				yield return StartCoroutine (TableController.AnimateTextSet(ChaalValue, true));	

			}
			if (ActionFinish != null) {
				ActionFinish ();
			}
		}
		/// <summary>
		/// Same steps as PlaySideShow; the ChaalType passed in is what gets recorded as the
		/// previous chaal type.
		/// </summary>
		public IEnumerator PlayHammer (decimal ChaalValue, int ChaalType, int From, int To, Delegates.ActionFinish ActionFinish = null)
		{
			Stop ();		
			decimal ChaalOnTable = Game.GetChipsOnTable ();
			ChaalOnTable += ChaalValue;
			Game.SetChipsOnTable (ChaalOnTable);
			Game.PreviousStack = ChaalValue;	
			Game.PreviousChaalType = ChaalType;
			PlayerController FromPlayer = PlayerContainer.Get (From);
			FromPlayer.ShowChaalAmountView (ChaalValue,ChaalType);
			PlayerController Player = PlayerContainer.Get (PlayerPosition);
			if (Player != null) {
				Player.PreviousChaal = ChaalValue;
				decimal Score = Player.GetScore ();
				Player.SetScore (Score - ChaalValue );
				yield return StartCoroutine (Player.MoveChaalView (ChaalValue));
				yield return StartCoroutine (TableController.AnimateTextSet (ChaalValue, true));	
			}
			if (ActionFinish != null) {
				ActionFinish ();
			}
		}
		public void SeeCard(){
			
		}
	}
}
