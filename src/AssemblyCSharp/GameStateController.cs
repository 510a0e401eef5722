/*
 * Photon events from the server are queued as code and JSON pairs, and Update drains them one by
 * one. HAND_START seats players, copies the limits into Game and moves through SetPlayersState to
 * SetDealerCardsState; other codes go to Handle, which switches states or runs a move animation on
 * the current state. While an animation runs, Busy holds the queue until Played or Hammer clears
 * it. Outgoing moves are sent as TableMove JSON through Raise, and only the master client ranks
 * hands and raises RESULT. The seats come from the PlayerContainer on the same object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The table's state machine. It starts in HiddenState, turns the server's events
	/// (TableEvents) into Game and states, and sends the client's moves. Events are handled one at a
	/// time: while a move plays, the ones after it wait.
	/// </summary>
	public class GameStateController : StateMachine
	{
		/// <summary>
		/// The running hand's values; the states read them through BaseGameState.Game.
		/// </summary>
		public TeenPattiGame Game = new TeenPattiGame ();

		/// <summary>
		/// Pending events as code and raw JSON; a payload that is not a string is stored as null.
		/// </summary>
		readonly Queue<KeyValuePair<byte, string>> Events = new Queue<KeyValuePair<byte, string>> ();
		/// <summary>
		/// True while a move animation plays; Update stops draining until Played or Hammer clears
		/// it.
		/// </summary>
		bool Busy;

		PlayerContainer Seats { get { return GetComponent<PlayerContainer> (); } }

		void Awake ()
		{
			// Subscribed in Awake and removed in OnDestroy, so a destroyed table stops getting
			// events.
			PhotonNetwork.OnEventCall += OnEvent;
			// A local CARD_SEE notice is turned into a SEEN event for the others.
			this.AddObserver (CardSee, PlayerController.CARD_SEE);
		}

		void Start ()
		{
			ChangeState<HiddenState> ();
		}

		void OnDestroy ()
		{
			PhotonNetwork.OnEventCall -= OnEvent;
			this.RemoveObserver (CardSee, PlayerController.CARD_SEE);
		}

		/// <summary>The table follows the server's events (sender 0) only.</summary>
		void OnEvent (byte code, object content, int senderId)
		{
			// Events with any other sender are dropped.
			if (senderId == 0)
				Events.Enqueue (new KeyValuePair<byte, string> (code, content as string));
		}

		void Update ()
		{
			// Several events can be handled in one frame: with TURN, CHAAL and PACK queued, TURN
			// and CHAAL run, CHAAL sets Busy, and PACK waits for a later frame.
			while (!Busy && Events.Count > 0) {
				KeyValuePair<byte, string> e = Events.Dequeue ();
				// HAND_START carries a TableHand; every other code carries a TableMove.
				if (e.Key == TableEvents.HAND_START)
					StartHand (JsonUtility.FromJson<TableHand> (e.Value));
				else
					Handle (e.Key, JsonUtility.FromJson<TableMove> (e.Value));
			}
		}

		void StartHand (TableHand hand)
		{
			PlayerContainer seats = Seats;
			// The index of the local player's id is its global seat; -1 leaves the position as it
			// was.
			int me = Array.IndexOf (hand.PhotonIds, PhotonNetwork.player.ID);
			if (me >= 0)
				seats.SetMyPosition (me);
			for (int global = 0; global < hand.PhotonIds.Length; global++) {
				// An id of 0 marks an empty seat.
				if (hand.PhotonIds [global] != 0)
					seats.SeatPlayer (global, hand.PhotonIds [global]);
				else
					seats.RemovePlayer (global);
			}
			Game.BootAmount = hand.BootAmount;
			Game.MaxBlind = hand.MaxBlind;
			Game.MaxChaal = hand.MaxChaal;
			Game.MaxPot = hand.MaxPot;
			Game.DealerPos = hand.DealerPos;
			// The state is changed before Set is called, so SetDealerCardsState is current when it
			// gets the cards.
			ChangeState<SetPlayersState> ();
			ChangeState<SetDealerCardsState> ();
			GetState<SetDealerCardsState> ().Set (hand.Cards);
		}

		void Handle (byte code, TableMove move)
		{
			// Every handled event expects the current state to be a BaseGameState.
			BaseGameState state = (BaseGameState)CurrentState;
			switch (code) {
			case TableEvents.TURN:
				Game.PlayerTurnPosition = move.From;
				Game.PlayerTurnData = move.Turn;
				// The local player's own turn goes to MyTurn; other turns turn the global seat
				// into its index in Players.
				if (move.From == Seats.GetMyPosition ())
					ChangeState<MyTurn> ();
				else
					ChangeTurn (Array.IndexOf (Seats.Players, Seats.Get (move.From)));
				break;
			case TableEvents.CHAAL:
			case TableEvents.SHOW:
			case TableEvents.SIDE_SHOW:
			case TableEvents.HAMMER:
				// Busy is set before the coroutine starts, so the loop in Update stops at once;
				// Played is the finish callback.
				Busy = true;
				state.StartCoroutine (Play (state, code, move, () => Played (code, move)));
				break;
			case TableEvents.PACK:
				Game.PackedPlayerPosition = move.From;
				ChangeState<PackState> ();
				break;
			case TableEvents.SIDE_SHOW_ANSWER:
				// Type 1 means accepted; the current state must be SideShowState.
				if (move.Type == 1)
					((SideShowState)state).SideShowAccepted ();
				else
					((SideShowState)state).SideShowRejected ();
				break;
			case TableEvents.SEEN:
				PlayerController seen = Seats.Get (move.From);
				// ChaalType 1 marks the player as having seen the cards.
				seen.ChaalType = 1;
				seen.ShowState ();
				if (state is MyTurn)
					((MyTurn)state).SeeCard ();
				else if (state is TurnBaseState)
					((TurnBaseState)state).SeeCard ();
				break;
			case TableEvents.HAND_END:
				Game.WinnerPosition = move.From;
				Game.PlayerShareWonChip = move.Value;
				Game.AdminShareWonChip = move.Share;
				ChangeState<WinnerState> ();
				break;
			case TableEvents.PLAYER_JOIN:
				// Here From is the global seat and To is the joiner's Photon id.
				if (move.To == PhotonNetwork.player.ID)
					Seats.SetMyPosition (move.From);
				state.PlayerJoin (move.From, move.To);
				break;
			case TableEvents.PLAYER_LEFT:
				state.PlayerLeft (move.From);
				break;
			}
		}

		/// <summary>Player{N}TurnState for local seat N.</summary>
		void ChangeTurn (int local)
		{
			// Local 0 is the player's own seat and goes to MyTurn instead; any other value leaves
			// the state unchanged.
			switch (local) {
			case 1: ChangeState<Player1TurnState> (); break;
			case 2: ChangeState<Player2TurnState> (); break;
			case 3: ChangeState<Player3TurnState> (); break;
			case 4: ChangeState<Player4TurnState> (); break;
			case 5: ChangeState<Player5TurnState> (); break;
			case 6: ChangeState<Player6TurnState> (); break;
			}
		}

		/// <summary>The current turn state's animation of a chaal, show, side-show or hammer.</summary>
		static IEnumerator Play (BaseGameState state, byte code, TableMove move, Delegates.ActionFinish finish)
		{
			// The value is parsed in the invariant culture that Raise wrote it with, so "1.5"
			// reads the same on any locale.
			decimal value = Convert.ToDecimal (move.Value, CultureInfo.InvariantCulture);
			MyTurn mine = state as MyTurn;
			TurnBaseState other = state as TurnBaseState;
			switch (code) {
			case TableEvents.CHAAL:
				// The current state is either MyTurn or TurnBaseState, and the matching one
				// supplies the coroutine.
				return mine != null ? mine.PlayChaal (value, move.Type, finish) : other.PlayChaal (value, move.Type, finish);
			case TableEvents.SHOW:
				return mine != null ? mine.PlayShow (value, move.Type, move.From, move.To, finish) : other.PlayShow (value, move.Type, move.From, move.To, finish);
			case TableEvents.SIDE_SHOW:
				return mine != null ? mine.PlaySideShow (value, move.Type, move.From, move.To, finish) : other.PlaySideShow (value, move.Type, move.From, move.To, finish);
			default:
				// HAMMER falls to the default case.
				return mine != null ? mine.PlayHammer (value, move.Type, move.From, move.To, finish) : other.PlayHammer (value, move.Type, move.From, move.To, finish);
			}
		}

		/// <summary>After the move's animation: a side-show asks its target, a show is compared, a
		/// hammer flies to its target and is compared.</summary>
		void Played (byte code, TableMove move)
		{
			if (code == TableEvents.SIDE_SHOW) {
				Game.SideShowFrom = move.From;
				Game.SideShowTo = move.To;
				ChangeState<SideShowState> ();
			} else if (code == TableEvents.SHOW) {
				Compare (move.From, move.To);
			} else if (code == TableEvents.HAMMER) {
				// The early return keeps Busy true until the Hammer coroutine ends.
				StartCoroutine (Hammer (move.From, move.To));
				return;
			}
			Busy = false;
		}

		IEnumerator Hammer (int from, int to)
		{
			// The comparison waits until the hammer's flight is done.
			yield return StartCoroutine (GetComponent<TableController> ().HammerAnim (Seats.Get (from).HammerView, Seats.Get (to).HammerView));
			Compare (from, to);
			Busy = false;
		}

		/// <summary>The master client ranks the two hands and sends the result.</summary>
		void Compare (int from, int to)
		{
			// Other clients return here and compare nothing.
			if (!PhotonNetwork.isMasterClient)
				return;
			CardContainer[] hands = { new CardContainer { Cards = Seats.Get (from).Cards, Position = from }, new CardContainer { Cards = Seats.Get (to).Cards, Position = to } };
			// The asker's hand comes first, so exactly equal hands go to from.
			SendResult (CardGenerator.GetWinnerFinal (hands).Position, from, to);
		}

		void SendResult (int winner, int from, int to)
		{
			// From is the winner and To the loser: from 2, to 4 and winner 4 send From 4 and To 2.
			Raise (TableEvents.RESULT, new TableMove { From = winner, To = winner == from ? to : from });
		}

		void CardSee (object sender, object args)
		{
			// SEEN goes out with no body; the sender and args are not used.
			Raise (TableEvents.SEEN, null);
		}

		void Raise (byte code, TableMove move)
		{
			// A null move sends null content; every event goes out reliably (true).
			PhotonNetwork.RaiseEvent (code, move == null ? null : JsonUtility.ToJson (move), true, RaiseEventOptions.Default);
		}

		void Raise (byte code, decimal chaalValue, int chaalType, int from, int to)
		{
			// The amount is written as an invariant-culture string, which Play parses back.
			Raise (code, new TableMove { From = from, To = to, Value = chaalValue.ToString (CultureInfo.InvariantCulture), Type = chaalType });
		}

		public void SendStartGameEvent () { Raise (TableEvents.START_GAME, null); }
		public void SendPackEvent () { Raise (TableEvents.PACK, null); }
		public void SendPackTurnEvent () { Raise (TableEvents.PACK_TURN, null); }
		public void SendGameCompleteEvent () { Raise (TableEvents.GAME_COMPLETE, null); }
		public void SendSideShowCancelEvent () { Raise (TableEvents.SIDE_SHOW_CANCEL, null); }
		public void AcceptSideShow () { Raise (TableEvents.SIDE_SHOW_ANSWER, new TableMove { Type = 1 }); }
		public void RejectSideShow () { Raise (TableEvents.SIDE_SHOW_ANSWER, new TableMove { Type = 0 }); }
		/// <summary>
		/// A plain chaal has no target, so From and To are both -1.
		/// </summary>
		public void PlayChaalOnPlayers (decimal chaalValue, int chaalType) { Raise (TableEvents.CHAAL, chaalValue, chaalType, -1, -1); }
		public void ShowPlayer (decimal chaalValue, int chaalType, int from, int to) { Raise (TableEvents.SHOW, chaalValue, chaalType, from, to); }
		public void SideShowPlayer (decimal chaalValue, int chaalType, int from, int to) { Raise (TableEvents.SIDE_SHOW, chaalValue, chaalType, from, to); }
		public void HammerPlayer (decimal chaalValue, int chaalType, int from, int to) { Raise (TableEvents.HAMMER, chaalValue, chaalType, from, to); }

		/// <summary>The side-show was accepted and both hands shown: the master client compares them
		/// through SideShowState and sends the result.</summary>
		public void SendSideShowAcceptEvent (int from, int to)
		{
			// Only the master client compares: SideShowState's coroutine passes the winner to
			// SendResult.
			if (PhotonNetwork.isMasterClient)
				StartCoroutine (GetState<SideShowState> ().CompareCards (winner => SendResult (winner, from, to)));
		}
	}
}
