/*
 * Acts as a singleton that outlives scene loads, turns UI requests into server calls and passes
 * network callbacks on to whichever scene is attached. Most request methods read the saved player
 * record from PlayerConfig, put the user id and call-specific fields into a string dictionary, and
 * pass it with a method name to PhotonManager.WebRPC. Matchmaking goes through the private
 * JoinGame. It maps the stored game type to a lobby name, then joins a random room or creates one,
 * and it creates one when a random join fails. Scene callbacks are delivered only after
 * AttachScene has set the scene and before DetachScene clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;   // Required for use of Hashtable

namespace AssemblyCSharp
{
	public class GameController : MonoBehaviour, IGameController, IPhotonCallbacks
	{

		/// <summary>
		/// Set by the first Awake; any later copy destroys its own GameObject instead.
		/// </summary>
		public static GameController Instance = null;                                              //Static instance of GameController which allows it to be accessed by any other script.
		/// <summary>
		/// Receives forwarded callbacks; null until AttachScene and after DetachScene, and every
		/// forwarder below checks for null before calling it.
		/// </summary>
		private IBaseScene Scene;
		private PhotonManager PhotonInstance;

		/// <summary>
		/// Read by JoinGame to choose the lobby; written by TypeOfGame, SetGameType, JoinGame and
		/// JoinPrivateGame.
		/// </summary>
		private GameType Type;
		public GameType TypeOfGame {
			get {
				return Type;
			}
			set {
				Type = value;
			}
		}

		/// <summary>
		/// Used only when creating a PRIVATE_TABLE room; when null or empty a generated id is used
		/// instead.
		/// </summary>
		public string RoomName;

		void Awake ()
		{
			if (Instance == null)
				Instance = this;
			else if (Instance != this)
				Destroy (gameObject);
			DontDestroyOnLoad (gameObject);
		}
		void Start () {
			// Registers this object with the PhotonManager singleton so its IPhotonCallbacks
			// methods below are called.
			PhotonInstance = PhotonManager.Instance;
			PhotonInstance.Attach (this);
		}
		void OnEnable () {
			// Both subscriptions are undone in OnDisable, so a disabled controller sends no boot
			// amount requests.
			this.AddObserver (BootAmountSelected, "BootAmountSelected");
			BootAmountPopup.BootAmountSeleted += CustomBootAmountSelected;
		}
		void OnDisable () {
			this.RemoveObserver (BootAmountSelected, "BootAmountSelected");
			BootAmountPopup.BootAmountSeleted -= CustomBootAmountSelected;
		}
		void BootAmountSelected (object sender, object args) {
			// args must be a Dictionary<string,string> holding a BOOTAMOUNT entry, or the cast or
			// lookup throws; for example "500" becomes 500.0 and is sent on as "500".
			SetBootAmount (System.Convert.ToDouble (((Dictionary<string, string>)args) ["BOOTAMOUNT"]));
		}
		void CustomBootAmountSelected () {
			SetBootAmount (System.Convert.ToDouble (PlayerConfig.GetCustomBootAmount ()));
		}

		public void AttachScene (IBaseScene BaseScene) {
			Scene = BaseScene;
			// Calls Attach again in addition to the call in Start, each time a scene attaches.
			PhotonInstance.Attach (this);
		}

		public void DetachScene () {
			Scene = null;
		}
		#region Authentication API
		public void ConnectToServer () {
			PhotonInstance.Connect2Server ();
		}

		public void GuestLogin () {
			// On platforms other than Android and iPhone the platform value stays an empty string.
			string UDID = SystemInfo.deviceUniqueIdentifier;
			string Platform = string.Empty;

			if (Application.platform == RuntimePlatform.Android) {
				Platform = "Android";
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				Platform = "IPhone";
			}

			// Only the device fields are set here; the remaining profile values are whatever a new
			// PlayerDataModel holds.
			PlayerDataModel Data = new PlayerDataModel ();
			Data.UniqueDeviceIdentifier = UDID;
			Data.PlatformName = Platform;

			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("Name", Data.UserName);
			Prop.Add ("IsGuest", Data.IsGuest);
			Prop.Add ("Email", Data.UserEmail);
			Prop.Add ("Pic", Data.ProfilePicUrl);
			Prop.Add ("DeviceId", UDID);
			Prop.Add ("DeviceType", Platform);
			Prop.Add ("FacebookId", Data.FacebookID);
			// Same keys as FacebookLogin, so both login paths send one CreateProfile shape.
			Prop.Add ("DeviceToken", PlayerConfig.GetDeviceToken ());

			PhotonInstance.WebRPC ("CreateProfile", Prop);
		}

		public void FacebookLogin (string FacebookId, string UserName, string Email, string ProfilePic) {

			string UDID = SystemInfo.deviceUniqueIdentifier;
			string Platform = string.Empty;

			if (Application.platform == RuntimePlatform.Android) {
				Platform = "Android";
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				Platform = "IPhone";
			}

			PlayerDataModel Data = new PlayerDataModel ();
			// Null or empty inputs are turned into empty strings before they are copied into the
			// request.
			Data.UniqueDeviceIdentifier = string.IsNullOrEmpty (UDID) ? string.Empty : UDID;
			Data.PlatformName = string.IsNullOrEmpty (Platform) ? string.Empty : Platform;
			Data.FacebookID = string.IsNullOrEmpty (FacebookId) ? string.Empty : FacebookId;
			Data.UserName = string.IsNullOrEmpty (UserName) ? string.Empty : UserName;
			Data.UserEmail = string.IsNullOrEmpty (Email) ? string.Empty : Email;
			Data.ProfilePicUrl = string.IsNullOrEmpty (ProfilePic) ? string.Empty : ProfilePic;
			// IsGuest is sent as the string "0" on this path.
			Data.IsGuest = "0";

			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("Name", Data.UserName);
			Prop.Add ("IsGuest", Data.IsGuest);
			Prop.Add ("Email", Data.UserEmail);
			Prop.Add ("Pic", Data.ProfilePicUrl);
			// These two use the local variables, not the normalised Data fields; Platform is never
			// null here.
			Prop.Add ("DeviceId", UDID);
			Prop.Add ("DeviceType", Platform);
			Prop.Add ("FacebookId", Data.FacebookID);
			Prop.Add ("DeviceToken", PlayerConfig.GetDeviceToken ());

			PhotonInstance.WebRPC ("CreateProfile", Prop);
		}
		#endregion

		#region Authentication Callback

		public void OnLoginApiSuccess (PlayerDataModel PlayerData) {
			// The record is saved before the scene is told, so later calls that read
			// PlayerConfig.GetPlayerData see the new UserID and SessionKey.
			PlayerConfig.SavePlayerData (PlayerData);
			if(Scene != null){
				Scene.LoginSuccessfully ();
			}
		}
		#endregion


		#region Other API

		public void GetScore () {

			// Needs a player record saved by OnLoginApiSuccess, because UserID and SessionKey are
			// read from it directly.
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();

			string UserId = PlayerData.UserID;
			string AppVersion = Application.version;

			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			Prop.Add ("AppVersion", AppVersion);
			Prop.Add ("SessionKey", PlayerData.SessionKey);
			// Sends app version and session key with the id, the same fields as GetUserData.
			PhotonInstance.WebRPC ("getscorewithsessionkeyappversion", Prop);
		}

		public void UpdateChips () {
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();

			string UserId = PlayerData.UserID;

			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			// The points value is the fixed string "100000", not a parameter.
			Prop.Add ("Points", "100000");
			PhotonInstance.WebRPC ("UpdatePoints", Prop);
		}

		public void UpdateHammer () {
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();

			string UserId = PlayerData.UserID;

			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			// The hammer count is the fixed string "100".
			Prop.Add ("Hammer", "100");
			PhotonInstance.WebRPC ("UpdateHammer", Prop);
		}

		#endregion
		#region Photon API's

		public void SetGameType(GameType Type){
			this.Type = Type;
		}

		public void JoinGame (GameType Type) {
			this.Type = Type;
			// Tries a random join first; if it fails, RandomRoomJoinFailed calls JoinGame(true) to
			// create a room.
			JoinGame (false);
		}
		public void JoinPrivateGame (GameType Type,string RoomName) {
			this.Type = Type;
			this.RoomName = RoomName;
			// Player details are saved through PhotonUtils before the room is created.
			PhotonUtils.SaveUserInPhoton ();
			// Goes straight to room creation, skipping the random join.
			JoinGame (true);
		}

		/// <summary>
		/// Sent as PlanFor and CurrentVersion; unlike most calls here, no user id is included.
		/// </summary>
		public void GetBuyPlane (string Type, string verson) {
			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("CurrentVersion", verson);
			Prop.Add ("PlanFor", Type);
			PhotonInstance.WebRPC ("getplanlist", Prop);
		}

		public void SendBuyPlane (string PlanId, string Receipt) {
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
			string UserId = PlayerData.UserID;
			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			Prop.Add ("PlanId", PlanId);
			Prop.Add ("Receipt", Receipt);

			// PlanId and Receipt are passed through unchanged.
			PhotonInstance.WebRPC ("planpurchase", Prop);
		}

		public void CreatePrivateTable () {
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();

			string UserId = PlayerData.UserID;

			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			PhotonInstance.WebRPC ("createtable", Prop);
		}

		public void SendReferalCode (string code) {
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
			string UserId = PlayerData.UserID;
			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			Prop.Add ("ReferralCode", code);
			PhotonInstance.WebRPC ("redeemreferral", Prop);
		}

		public void GetInbox()
		{
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();

			string UserId = PlayerData.UserID;

			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			PhotonInstance.WebRPC ("notificationlist", Prop);
		}

		public void UpdateInboxStatus(string Id)
		{
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();

			string UserId = PlayerData.UserID;

			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			Prop.Add ("Id", Id);
			PhotonInstance.WebRPC ("readnotification", Prop);
		}

		public void GetInviteData()
		{
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();

			string UserId = PlayerData.UserID;

			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			PhotonInstance.WebRPC ("invitedata", Prop);
		}
		public void GetBonusTime () {
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();

			string UserId = PlayerData.UserID;

			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			PhotonInstance.WebRPC ("getbonustime", Prop);
		}

		public void GetRedeemBonus () {
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();

			string UserId = PlayerData.UserID;

			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			PhotonInstance.WebRPC ("redeembonus", Prop);
		}

		public void SignUpBenefit()
		{
			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			// Some calls send an empty dictionary, so the server receives only the method name.
			PhotonInstance.WebRPC("SignUpBenefit", Prop);
		}

		public void GetChatMessage()
		{
			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			PhotonInstance.WebRPC("GetChatMessage", Prop);
		}

		public void GetGameTableRules()
		{
			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			PhotonInstance.WebRPC ("getGameTableRules", Prop);
		}

		public void UpdateDeviceToken(string token)
		{
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();

			string UserId = PlayerData.UserID;

			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			Prop.Add ("DeviceToken", token);
			PhotonInstance.WebRPC ("updatedevicetoken", Prop);
		}

		public void GetGiftData()
		{
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
			string UserId = PlayerData.UserID;
			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			PhotonInstance.WebRPC ("RedeemOffer", Prop);
		}

		public void GetRangeData()
		{
			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			PhotonInstance.WebRPC ("getstageplan", Prop);
		}

		public void GetAvtarImage()
		{
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
			string UserId = PlayerData.UserID;
			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			PhotonInstance.WebRPC ("GetAvatarImage", Prop);
		}

		public void UpdateUserImage(string ImgUrl)
		{
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
			string UserId = PlayerData.UserID;

			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			Prop.Add ("PicUrl", ImgUrl);
			PhotonInstance.WebRPC ("updateprofilepic", Prop);
		}

		/// <summary>
		/// Reads no saved player, so unlike most calls here it works before any login.
		/// </summary>
		public void GetCommonData()
		{
			string Platform = string.Empty;

			if (Application.platform == RuntimePlatform.Android) {
				Platform = "Android";
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				Platform = "IPhone";
			}

			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("DeviceType", Platform);
			PhotonInstance.WebRPC ("defaultuserdata", Prop);
		}

		public void GetUserData () {
			string AppVersion = Application.version;

			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
			string UserId = PlayerData.UserID;

			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			Prop.Add ("AppVersion", AppVersion);
			Prop.Add ("SessionKey",PlayerData.SessionKey);
			PhotonInstance.WebRPC ("getuserdatanew", Prop);
		}

		public void GetVideoBonus()
		{
			Debug.Log ("Video Bonus From Server");
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
			string UserId = PlayerData.UserID;
			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			PhotonInstance.WebRPC ("redeemvideobonus", Prop);
		}

		public void SetBootAmount(double BootAmount)
		{
			// Reached from both boot amount handlers as well as direct calls; the amount goes out
			// as double.ToString text, so 250.5 is sent as "250.5" under a culture that uses a
			// dot.
			Debug.Log ("Set Boot Amount!");
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
			string UserId = PlayerData.UserID;
			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			Prop.Add ("BootAmount", BootAmount.ToString());
			PhotonInstance.WebRPC ("SetBootAmount", Prop);
		}

		#endregion
		#region Generic Methods
		/// <summary>
		/// Both branches do nothing while disconnected, so a call made offline is dropped with no
		/// callback.
		/// </summary>
		private void JoinGame (bool CreateRoom) {
			string LobbyName = string.Empty;

			// Each game type maps to one lobby name; a type not listed leaves LobbyName empty.
			if (Type == GameType.NORMAL_TABLE) {
				LobbyName = "normal_table11";
			} else if (Type == GameType.OPEN_TABLE) {
				LobbyName = "open_table11";
			} else if (Type == GameType.PRIVATE_TABLE) {
				LobbyName = "private_table11";
			} else if (Type == GameType.JOKER_TABLE) {
				LobbyName = "joker_table11";
			} else if(Type == GameType.MUFLIS_TABLE)
			{
				LobbyName = "muflis_table11";
			} else if (Type == GameType.AK47_TABLE) {
				LobbyName = "ak47_table11";
			} else if (Type == GameType.HUKUM) {
				LobbyName = "hukum_table11";
			}

			if (CreateRoom) {
				if (PhotonInstance.IsConnected ()) {
					string UserID = PlayerConfig.GetPlayerData ().UserID;
					// The id is the user id, an underscore and the local time down to
					// ten-thousandths of a second, so it changes with each creation.
					string RoomID = UserID + "_" + System.DateTime.Now.ToString ("yyyyMMddHHmmssffff");

					// For private tables a non-empty RoomName replaces the generated id, so the
					// room takes the name set by JoinPrivateGame.
					if(Type == GameType.PRIVATE_TABLE && !string.IsNullOrEmpty(RoomName))
					{
						RoomID = RoomName;
					}

					PhotonInstance.CreateAndJoinGame (LobbyName, RoomID,string.Empty,string.Empty);

				}
			} else {
				if (PhotonInstance.IsConnected ()) {
					PhotonInstance.JoinRandomGame (LobbyName);
				}
			}
		}

		/// <summary>
		/// Unlike JoinPrivateGame, this only sends the table number to the server through WebRPC
		/// and does not create or join a Photon room.
		/// </summary>
		public void JoinPrivateTable(string TableNumber)
		{

			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
			string UserId = PlayerData.UserID;

			Dictionary<string, string> Prop = new Dictionary<string, string> ();
			Prop.Add ("UserId", UserId);
			Prop.Add ("TableNo", TableNumber);
			PhotonInstance.WebRPC ("jointable", Prop);
		}

		#endregion

		#region Photon Callback's
		/// <summary>
		/// Required by IPhotonCallbacks; it does nothing.
		/// </summary>
		public void ServerConnected () {

		}

		/// <summary>
		/// The scene is told about the connection at this stage, not in ServerConnected.
		/// </summary>
		public void ConnectedToMaster () {

			if (Scene != null) {
				Scene.ServerConnected ();
			}
		}

		public void ServerDisconnected () {
			if(Scene != null){
				Scene.ServerDisconnected ();
			}
		}

		public void RoomJoined () {
			if (Scene != null) {
				Scene.RoomJoinSuccess ();
			}
		}


		public void RoomCreated () {

		}

		public void RandomRoomJoinFailed () {
			VLog.d ("GameContrller", "RandomRoomJoinFailed");
			// Creates a room in the same lobby and with the same game type instead.
			JoinGame (true);
		}

		public void RoomJoinFailed () {
			if(Scene != null){
				Scene.RoomJoinFailure ();
			}
		}

		/// <summary>
		/// Player and room property changes and player arrivals or departures are ignored here.
		/// </summary>
		public void PlayerPropertiesChanged (PhotonPlayer Player, Hashtable Properties) {

		}
		public void RoomPropertiesChanged (Hashtable Properties) {
		}

		public void PlayerConnected (PhotonPlayer Player) {

		}

		public void PlayerDisconnected (PhotonPlayer Player) {

		}

		#endregion
	}
}
