// Stand-in for the game's web back end behind the room service's web calls. It answers each call by
// name, from what it is sent and what it keeps in memory: profiles by Facebook id, else device id.
// The common data (boot settings, sign-up benefit, avatars) and a new profile's chips and hammers
// come from commondata.json beside the program. Answers are JSON objects with public fields.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

public static class WebService
{
	/// <summary>A player as the service keeps it, named as the client's PlayerDataModel.</summary>
	class Profile
	{
		public string UserID, UserName, UserEmail, ProfilePicUrl, FacebookID, IsGuest, UniqueDeviceIdentifier, PlatformName, SessionKey, Chips;
		public long Hammers;
		[JsonIgnore] public long BootAmount;
	}

	static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };
	static readonly Dictionary<string, Profile> ByLogin = new Dictionary<string, Profile> ();
	static readonly Dictionary<string, Profile> ById = new Dictionary<string, Profile> ();
	static readonly HashSet<string> Tables = new HashSet<string> ();
	static JsonNode data;

	/// <summary>commondata.json: "common" (the defaultuserdata answer), "StartChips", "StartHammers".</summary>
	static JsonNode Data {
		get {
			if (data == null)
				data = JsonNode.Parse (File.ReadAllText (Path.Combine (System.AppContext.BaseDirectory, "commondata.json")));
			return data;
		}
	}

	internal static void Reset ()
	{
		ByLogin.Clear ();
		ById.Clear ();
		Tables.Clear ();
	}

	/// <summary>The JSON answer to a web call, or null for a call the service doesn't know.</summary>
	internal static string Call (string name, IDictionary<string, string> p)
	{
		Profile user;
		ById.TryGetValue (Field (p, "UserId"), out user);
		if (p.ContainsKey ("UserId") && user == null)
			return Answer (null, "Error", "unknown user");
		switch (name) {
		case "CreateProfile":
			// One client runs against this service, so a profile is never already playing elsewhere.
			return Answer (Login (p), "AlreadyPlaying", false, "LogoutMsg", string.Empty);
		case "defaultuserdata":
			return Data ["common"].ToJsonString ();
		case "SignUpBenefit":
			return Answer (null, "signupbenefit", Data ["common"] ["signupbenefit"]);
		case "GetAvatarImage":
			return Answer (user, "AvatarImage", Data ["common"] ["AvatarImage"]);
		case "getscorewithsessionkeyappversion":
		case "getuserdatanew":
		case "getbonustime":
		case "redeembonus":
		case "redeemvideobonus":
			return Answer (user);
		case "UpdatePoints":
			user.Chips = (long.Parse (user.Chips) + long.Parse (p ["Points"])).ToString ();
			return Answer (user);
		case "UpdateHammer":
			user.Hammers += long.Parse (p ["Hammer"]);
			return Answer (user);
		case "updateprofilepic":
			user.ProfilePicUrl = p ["PicUrl"];
			return Answer (user);
		case "updatedevicetoken":
			return Answer (user, "DeviceToken", p ["DeviceToken"]);
		case "planpurchase":
			return Answer (user, "PlanId", p ["PlanId"], "Paid", false);
		case "getplanlist":
		case "getstageplan":
		case "notificationlist":
		case "RedeemOffer":
		case "GetChatMessage":
		case "getGameTableRules":
			return Answer (user, "List", new JsonArray ());
		case "readnotification":
			return Answer (user, "Id", p ["Id"]);
		case "invitedata":
			return Answer (user, "InviteCode", user.UserID);
		case "redeemreferral":
			return Answer (user, "Redeemed", p ["ReferralCode"] != user.UserID && ById.ContainsKey (p ["ReferralCode"]));
		case "createtable":
			string table = user.UserID + "_" + (Tables.Count + 1);
			Tables.Add (table);
			return Answer (user, "TableNo", table);
		case "jointable":
			return Answer (user, "TableNo", p ["TableNo"], "Found", Tables.Contains (p ["TableNo"]));
		case "SetBootAmount":
			user.BootAmount = (long)double.Parse (p ["BootAmount"]);
			if (PhotonNetwork.room != null)
				GameServer.SetNextBoot (PhotonNetwork.room, user.BootAmount);
			return Answer (user, "BootAmount", user.BootAmount);
		}
		return null;
	}

	/// <summary>The profile of the Facebook id, else of the device id; a new one when there is none.</summary>
	static Profile Login (IDictionary<string, string> p)
	{
		string facebookId = Field (p, "FacebookId"), key = facebookId != string.Empty ? "fb:" + facebookId : "device:" + Field (p, "DeviceId");
		Profile user;
		if (!ByLogin.TryGetValue (key, out user)) {
			user = new Profile { UserID = (1001 + ById.Count).ToString (), FacebookID = facebookId, Chips = (string)Data ["StartChips"], Hammers = (long)Data ["StartHammers"] };
			user.UserName = "Guest" + user.UserID;
			ByLogin.Add (key, user);
			ById.Add (user.UserID, user);
		}
		if (Field (p, "Name") != string.Empty)
			user.UserName = p ["Name"];
		user.UserEmail = Field (p, "Email");
		user.ProfilePicUrl = Field (p, "Pic");
		user.IsGuest = Field (p, "IsGuest");
		user.UniqueDeviceIdentifier = Field (p, "DeviceId");
		user.PlatformName = Field (p, "DeviceType");
		user.SessionKey = System.Guid.NewGuid ().ToString ("N");
		return user;
	}

	static string Field (IDictionary<string, string> p, string key)
	{
		string value;
		return p.TryGetValue (key, out value) && value != null ? value : string.Empty;
	}

	/// <summary>The user's fields (none for null) and the given name/value pairs, as a JSON object.</summary>
	static string Answer (Profile user, params object[] extra)
	{
		JsonObject answer = user == null ? new JsonObject () : JsonSerializer.SerializeToNode (user, Options).AsObject ();
		for (int i = 0; i < extra.Length; i += 2)
			answer [(string)extra [i]] = extra [i + 1] is JsonNode node ? node.DeepClone () : JsonSerializer.SerializeToNode (extra [i + 1]);
		return answer.ToJsonString ();
	}
}
