// Stand-in for the room service's server-side game logic. When a player creates a room it seats
// bots beside them and runs hands: deal, boot, turns with their timer, the pot ("PotValue"), every
// move relayed to the room, packs, and the winner paid, with the chips in each player's "profile"
// kept current. It ranks no hands: the master client compares them and sends the result; at the max
// pot the players left show down in turn. The events mirror src/AssemblyCSharp/TableEvents.cs.
// Settings: TABLE_BOTS (2), TABLE_SEED (none: a new deal each run), TABLE_TURN_TIME (15 s),
// TABLE_ADMIN_SHARE (0 percent).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;
using ExitGames.Client.Photon;
using UnityEngine;

public static class GameServer
{
	const byte HAND_START = 1, TURN = 2, CHAAL = 3, PACK = 4, SHOW = 5, SIDE_SHOW = 6, SIDE_SHOW_ANSWER = 7, HAMMER = 8, SEEN = 9, HAND_END = 10, PLAYER_JOIN = 11, PLAYER_LEFT = 12;
	const byte START_GAME = 20, PACK_TURN = 21, SIDE_SHOW_CANCEL = 22, RESULT = 23, GAME_COMPLETE = 24;
	const int SEATS = 5, FIRST_BOT = 9001;
	const float BOT_DELAY = 1.5f, GRACE = 3;
	/// <summary>The chaal limit in boots.</summary>
	const int MAX_CHAAL = 64;

	[Serializable] internal class Card { public int Number; }
	[Serializable] internal class GameCards { public int Possition; public Card[] Cards; public Card[] FinalCards; public int HukumCard; }
	[Serializable] internal class Hand { public long BootAmount, MaxBlind, MaxChaal, MaxPot; public int DealerPos; public int[] PhotonIds; public List<GameCards> Cards = new List<GameCards> (); }
	[Serializable] internal class TurnData { public float Time; public string ChalValue; public string LastChalStatus; }
	[Serializable] internal class Move { public int From = -1; public int To = -1; public string Value; public int Type; public string Share; public TurnData Turn; }
	[Serializable] internal class Profile { public string UserID = "bot", UserName = "Bot", Chips = "100000"; }

	class Seat
	{
		public int PhotonId;
		public bool Bot, In, Seen;
		/// <summary>The boot and stakes the seat has put in this hand.</summary>
		public decimal Spent;
	}

	class Table
	{
		public readonly Seat[] Seats = new Seat[SEATS];
		public long Boot = 100, MaxPot;
		public int Dealer = -1, Turn = -1, Hands;
		public decimal Pot, Stake;
		public string Status;
		public bool SideShowDone;
		/// <summary>What the table waits for: TURN (a move), a client event, or 0.</summary>
		public byte Awaiting;
		public float Due = -1;
		public Action OnDue;
	}

	static readonly Dictionary<Room, Table> Tables = new Dictionary<Room, Table> ();
	static System.Random Random;

	internal static void Reset ()
	{
		Tables.Clear ();
		Random = null;
	}

	static int Setting (string name, int value)
	{
		int set;
		return int.TryParse (Environment.GetEnvironmentVariable (name), out set) ? set : value;
	}

	internal static void SetNextBoot (Room room, long boot)
	{
		Table t;
		if (Tables.TryGetValue (room, out t))
			t.Boot = boot;
	}

	internal static void PlayerEntered (Room room, PhotonPlayer player, bool created)
	{
		Table t;
		if (created) {
			Tables [room] = t = new Table ();
			t.Seats [0] = new Seat { PhotonId = player.ID };
			int bots = Math.Min (Setting ("TABLE_BOTS", 2), SEATS - 1);
			for (int i = 1; i <= bots; i++)
				t.Seats [i] = new Seat { PhotonId = FIRST_BOT + i - 1, Bot = true };
			room.SetCustomProperties (new Hashtable { { "BotProperties", JsonUtility.ToJson (new Profile ()) }, { "game_id", "0" }, { "PotValue", "0" } });
			Wait (t, 1, () => StartHand (room, t));
		} else if (Tables.TryGetValue (room, out t)) {
			int seat = Array.FindIndex (t.Seats, s => s == null);
			if (seat < 0)
				return;
			t.Seats [seat] = new Seat { PhotonId = player.ID };
			Send (PLAYER_JOIN, new Move { From = seat, To = player.ID });
		}
	}

	/// <summary>With no player left the room closes; else the leaver is out of the hand.</summary>
	internal static void PlayerLeft (Room room, PhotonPlayer player)
	{
		Table t;
		if (!Tables.TryGetValue (room, out t))
			return;
		int seat = Array.FindIndex (t.Seats, s => s != null && s.PhotonId == player.ID);
		if (seat >= 0)
			t.Seats [seat] = null;
		if (Array.TrueForAll (t.Seats, s => s == null || s.Bot)) {
			Tables.Remove (room);
			room.open = false;
			return;
		}
		Send (PLAYER_LEFT, new Move { From = seat });
		if (t.Awaiting == TURN && (seat == t.Turn || InCount (t) == 1))
			EndOrNext (room, t);
	}

	internal static void Tick (Room room)
	{
		Table t;
		if (Tables.TryGetValue (room, out t) && t.Due >= 0 && Time.time >= t.Due) {
			t.Due = -1;
			t.OnDue ();
		}
	}

	static void Wait (Table t, float seconds, Action then)
	{
		t.Due = Time.time + seconds;
		t.OnDue = then;
	}

	static void Send (byte code, object payload)
	{
		RoomService.SendEvent (code, JsonUtility.ToJson (payload), 0);
	}

	static void SetPot (Room room, Table t, decimal pot)
	{
		t.Pot = pot;
		room.SetCustomProperties (new Hashtable { { "PotValue", pot.ToString (CultureInfo.InvariantCulture) } });
	}

	static int InCount (Table t)
	{
		return Array.FindAll (t.Seats, s => s != null && s.In).Length;
	}

	/// <summary>The next seat in the hand after (step 1) or before (step -1) a position.</summary>
	static int Next (Table t, int from, int step)
	{
		for (int i = 1; i <= SEATS; i++) {
			int p = ((from + step * i) % SEATS + SEATS) % SEATS;
			if (t.Seats [p] != null && t.Seats [p].In)
				return p;
		}
		return -1;
	}

	static void StartHand (Room room, Table t)
	{
		if (Array.FindAll (t.Seats, s => s != null).Length < 2)
			return;
		if (Random == null) {
			int seed = Setting ("TABLE_SEED", -1);
			Random = seed < 0 ? new System.Random () : new System.Random (seed);
		}
		List<int> deck = new List<int> ();
		for (int n = 1; n <= 52; n++)
			deck.Insert (Random.Next (deck.Count + 1), n);
		Hand hand = new Hand { BootAmount = t.Boot, MaxBlind = t.Boot * 8, MaxChaal = t.Boot * MAX_CHAAL, MaxPot = t.MaxPot = t.Boot * 1024, PhotonIds = new int[SEATS] };
		foreach (Seat s in t.Seats)
			if (s != null)
				s.In = true;
		t.Dealer = hand.DealerPos = Next (t, t.Dealer, 1);
		for (int p = 0; p < SEATS; p++) {
			Seat s = t.Seats [p];
			if (s == null)
				continue;
			s.Seen = false;
			s.Spent = t.Boot;
			hand.PhotonIds [p] = s.PhotonId;
			Card[] cards = { new Card { Number = deck [0] }, new Card { Number = deck [1] }, new Card { Number = deck [2] } };
			deck.RemoveRange (0, 3);
			hand.Cards.Add (new GameCards { Possition = p, Cards = cards, FinalCards = cards, HukumCard = deck [deck.Count - 1] });
		}
		t.Stake = 0;
		t.Status = null;
		t.SideShowDone = false;
		room.SetCustomProperties (new Hashtable { { "game_id", (++t.Hands).ToString () } });
		SetPot (room, t, t.Boot * hand.Cards.Count);
		Send (HAND_START, hand);
		t.Awaiting = START_GAME;
	}

	static void NextTurn (Room room, Table t)
	{
		t.Turn = Next (t, t.Turn < 0 ? t.Dealer : t.Turn, 1);
		int time = Setting ("TABLE_TURN_TIME", 15);
		Send (TURN, new Move { From = t.Turn, Turn = new TurnData { Time = time, ChalValue = t.Stake > 0 ? t.Stake.ToString (CultureInfo.InvariantCulture) : string.Empty, LastChalStatus = t.Status } });
		t.Awaiting = TURN;
		if (t.Pot >= t.MaxPot)
			// At the hand's max pot the one on turn shows the one before, at no stake, until one is left.
			Play (room, t, SHOW, new Move { To = Next (t, t.Turn, -1), Value = "0", Type = t.Seats [t.Turn].Seen ? 1 : 0 });
		else if (t.Seats [t.Turn].Bot)
			Wait (t, BOT_DELAY, () => BotMove (room, t));
		else
			Wait (t, time + GRACE, () => Play (room, t, PACK, new Move ()));
	}

	static void EndOrNext (Room room, Table t)
	{
		if (InCount (t) > 1) {
			NextTurn (room, t);
			return;
		}
		int winner = Next (t, 0, 1);
		decimal admin = t.Pot * Setting ("TABLE_ADMIN_SHARE", 0) / 100;
		Send (HAND_END, new Move { From = winner, Value = (t.Pot - admin).ToString (CultureInfo.InvariantCulture), Share = admin.ToString (CultureInfo.InvariantCulture) });
		foreach (Seat s in t.Seats)
			if (s != null && !s.Bot)
				KeepChips (room, s.PhotonId, (s == t.Seats [winner] ? t.Pot - admin : 0) - s.Spent);
		t.Turn = -1;
		t.Due = -1;
		t.Awaiting = GAME_COMPLETE;
	}

	/// <summary>Keeps the chips in a player's "profile", where a hand's start reads them, current.</summary>
	static void KeepChips (Room room, int photonId, decimal change)
	{
		PhotonPlayer player = room.Players.Find (p => p.ID == photonId);
		string json = player == null ? null : (string)player.customProperties ["profile"];
		if (string.IsNullOrEmpty (json))
			return;
		JsonNode profile = JsonNode.Parse (json);
		profile ["Chips"] = (decimal.Parse ((string)profile ["Chips"], CultureInfo.InvariantCulture) + change).ToString (CultureInfo.InvariantCulture);
		player.SetCustomProperties (new Hashtable { { "profile", profile.ToJsonString () } });
	}

	/// <summary>A bot sees, then shows when two are left after the first stake, asks one side-show
	/// a hand of a seen player before it, else plays a seen chaal at the stake it owes.</summary>
	static void BotMove (Room room, Table t)
	{
		Seat bot = t.Seats [t.Turn];
		if (!bot.Seen) {
			bot.Seen = true;
			Send (SEEN, new Move { From = t.Turn });
		}
		decimal stake = t.Stake == 0 ? t.Boot * 2 : t.Status == "blind" ? t.Stake * 2 : t.Stake;
		int previous = Next (t, t.Turn, -1);
		Move move = new Move { To = previous, Value = Math.Min (stake, t.Boot * MAX_CHAAL).ToString (CultureInfo.InvariantCulture), Type = 1 };
		if (InCount (t) == 2 && t.Stake > 0)
			Play (room, t, SHOW, move);
		else if (!t.SideShowDone && !t.Seats [previous].Bot && t.Seats [previous].Seen)
			Play (room, t, SIDE_SHOW, move);
		else
			Play (room, t, CHAAL, move);
	}

	/// <summary>The turn's move: the pot and "PotValue" are updated before it is relayed.</summary>
	static void Play (Room room, Table t, byte code, Move move)
	{
		t.Due = -1;
		if (code == PACK) {
			t.Seats [t.Turn].In = false;
			Send (PACK, new Move { From = t.Turn });
			t.Awaiting = PACK_TURN;
			return;
		}
		decimal value = decimal.Parse (move.Value, CultureInfo.InvariantCulture);
		t.Stake = value;
		t.Seats [t.Turn].Spent += value;
		t.Status = code == SHOW ? "show" : code == SIDE_SHOW ? "side_show" : move.Type == 1 ? "seen" : "blind";
		SetPot (room, t, t.Pot + value);
		Send (code, new Move { From = t.Turn, To = move.To, Value = move.Value, Type = move.Type });
		t.SideShowDone |= code == SIDE_SHOW;
		if (code == CHAAL)
			NextTurn (room, t);
		else
			t.Awaiting = code == SIDE_SHOW ? SIDE_SHOW_ANSWER : RESULT;
	}

	internal static void ClientEvent (Room room, byte code, object content, int senderId)
	{
		Table t;
		if (!Tables.TryGetValue (room, out t))
			return;
		Move move = content is string ? JsonUtility.FromJson<Move> ((string)content) : new Move ();
		int seat = Array.FindIndex (t.Seats, s => s != null && s.PhotonId == senderId);
		if (code == SEEN && seat >= 0 && t.Seats [seat].In && !t.Seats [seat].Seen) {
			t.Seats [seat].Seen = true;
			Send (SEEN, new Move { From = seat });
		} else if (code >= CHAAL && code <= HAMMER && code != SIDE_SHOW_ANSWER) {
			if (t.Awaiting == TURN && seat == t.Turn)
				Play (room, t, code, move);
		} else if (code == SIDE_SHOW_ANSWER && t.Awaiting == code) {
			Send (code, new Move { Type = move.Type });
			t.Awaiting = move.Type == 1 ? RESULT : SIDE_SHOW_CANCEL;
		} else if (code == RESULT && t.Awaiting == code) {
			t.Seats [move.To].In = false;
			if (InCount (t) == 1) {
				EndOrNext (room, t);
				return;
			}
			Send (PACK, new Move { From = move.To });
			t.Awaiting = PACK_TURN;
		} else if (code == t.Awaiting && (code == PACK_TURN || code == SIDE_SHOW_CANCEL)) {
			EndOrNext (room, t);
		} else if (code == t.Awaiting && code == START_GAME) {
			t.Turn = -1;
			NextTurn (room, t);
		} else if (code == t.Awaiting && code == GAME_COMPLETE) {
			t.Awaiting = 0;
			StartHand (room, t);
		}
	}
}
