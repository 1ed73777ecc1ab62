using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// One leaderboard entry (Google Play or Facebook).
/// </summary>
public class GGPLBData
{
	public string id;
	public string name;
	public string headUri;
	public int score;
	public int rank;
}

/// <summary>
/// The game's bridge to the phone's services (ads, billing, sign-in, leaderboards). Requests go to
/// the services (GameServices); their replies come back through the OnMessage* entry points, which
/// keep the state the game reads and call back the MonoBehaviour that made the request by method name.
/// </summary>
public class GameSDKManager : MonoBehaviour
{
	public static GameSDKManager s_instance;

	public bool isGoogleLogin;
	public bool isLoadTexture;
	public bool isFindOpponent;
	public bool isFacebookLogin;
	public GGPLBData selfGGPLB = new GGPLBData();
	public List<GGPLBData> GGPLBList = new List<GGPLBData>();
	public GGPLBData selfFBInfo = new GGPLBData();
	public List<GGPLBData> FBRankList = new List<GGPLBData>();
	public Texture2D headTexture;
	public Texture2D OpponentTexture;

	SDKEventType videoType;
	MonoBehaviour videoCaller;
	MonoBehaviour billingCaller;
	MonoBehaviour productsCaller;
	MonoBehaviour loginCaller;
	MonoBehaviour matchCaller;

	void Awake()
	{
		s_instance = this;
	}

	static void CallBack(MonoBehaviour caller, string method, object value = null)
	{
		if (caller != null)
		{
			caller.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	//------------------ ads ------------------
	public bool CanShowVideo()
	{
		return GameServices.IsVideoReady();
	}

	public void ShowVideo(SDKEventType type, MonoBehaviour caller)
	{
		videoType = type;
		videoCaller = caller;
		GameServices.ShowVideo();
	}

	/// <summary>
	/// "1": the video was watched to the end; anything else: no reward.
	/// </summary>
	public void OnMessageVideoReward(string msg)
	{
		string success;
		string failed;
		switch (videoType)
		{
			case SDKEventType.viewAdvForGold:
				success = "AdvForGoldCallback";
				failed = "AdvForGoldFailedCallback";
				break;
			case SDKEventType.viewAdvForTryEquip:
				success = "ViewVideoSuccessCallback";
				failed = "ViewVideoFailedCallback";
				break;
			case SDKEventType.viewAdvForTryUnlockEquip:
				success = "TryUnlockEquipCallback";
				failed = "ViewVideoFailedCallback";
				break;
			case SDKEventType.viewAdvForReflushMissionPool:
				success = "ReflushMissionsCallback";
				failed = "ReflushMissionsFailedCallback";
				break;
			case SDKEventType.viewAdvForSkipMission:
				success = "ViewAdvForSkipMissionCallback";
				failed = "SkipMissionFailedCallback";
				break;
			case SDKEventType.viewAdvForTrain:
				success = "ViewVedioForTrainSuccess";
				failed = "ViewVedioForTrainFailed";
				break;
			default:
				// the double-reward offers (ViewAdvForDouble)
				success = "ShowAward";
				failed = "ViewVideoForDoubleFailed";
				break;
		}
		MonoBehaviour caller = videoCaller;
		videoCaller = null;
		CallBack(caller, msg == "1" ? success : failed);
	}

	public void ShowSplashInterstitial()
	{
		GameServices.Post("show interstitial");
	}

	public void HideBanner()
	{
		GameServices.Post("hide banner");
	}

	public void ShowBannerToTop(bool isTop)
	{
		GameServices.Post("show banner, top " + isTop);
	}

	//------------------ billing ------------------
	public void DoBilling(string productId, MonoBehaviour caller, int type, int extra)
	{
		billingCaller = caller;
		GameServices.Buy(productId);
	}

	/// <summary>
	/// "1": paid; anything else: not paid. The buyer's BuyCallback(bool) gets the result.
	/// </summary>
	public void OnMessageBilling(string msg)
	{
		MonoBehaviour caller = billingCaller;
		billingCaller = null;
		CallBack(caller, "BuyCallback", msg == "1");
	}

	public void RequestProducts(MonoBehaviour caller, int type, int index, int extra)
	{
		productsCaller = caller;
		GameServices.LoadProducts();
	}

	/// <summary>
	/// The store's product list (JSON keyed by product id) for the recharge data and the caller.
	/// </summary>
	public void OnMessageProducts(string json)
	{
		RechargeDataManager.ProductsCallback(json);
		CallBack(productsCaller, "ProductsCallback", json);
		productsCaller = null;
	}

	//------------------ Google Play ------------------
	/// <summary>
	/// Signs in, then loads the player's own leaderboard entry; the caller's RefeshSelfWhenLoginSuc
	/// runs when both succeeded.
	/// </summary>
	public void BeginGGPLoginWithUsrInfoProc(MonoBehaviour caller)
	{
		loginCaller = caller;
		GameServices.GoogleSignIn();
	}

	public void OnMessageGoogleLogin(string msg)
	{
		isGoogleLogin = msg == "true";
		if (isGoogleLogin && loginCaller != null)
		{
			GameServices.LoadSelfScore();
		}
		else
		{
			loginCaller = null;
		}
	}

	public void OnMessageLoadSelfGGPLB(string json)
	{
		List<GGPLBData> list = ParseLB(json);
		if (list.Count > 0)
		{
			selfGGPLB = list[0];
			CallBack(loginCaller, "RefeshSelfWhenLoginSuc");
		}
		loginCaller = null;
	}

	public void OnMessageUpdateSelfGGPLB(string json)
	{
		List<GGPLBData> list = ParseLB(json);
		if (list.Count > 0)
		{
			selfGGPLB = list[0];
		}
	}

	public void OnMessageLoadGGPLB(string json)
	{
		GGPLBList = ParseLB(json);
	}

	/// <summary>
	/// Reply to the opponent search: one player found, or none.
	/// </summary>
	public void OnMessageLoadGGPOnePlayer(string json)
	{
		List<GGPLBData> list = ParseLB(json);
		isFindOpponent = list.Count > 0;
		if (isFindOpponent)
		{
			GGPLBList = list;
			CallBack(matchCaller, "MatchOppentSuccessCallback");
		}
		matchCaller = null;
	}

	public void BeginMatchOneOppentProc(MonoBehaviour caller, int opponentType)
	{
		matchCaller = caller;
		isFindOpponent = false;
		GameServices.FindOpponent(opponentType);
	}

	/// <summary>
	/// Ends the pending search: a reply arriving later calls nobody back.
	/// </summary>
	public void EndProc()
	{
		matchCaller = null;
	}

	public void BeginSumbitGGPScoreProc(int score, int index)
	{
		GameServices.Post("submit score " + score + " to leaderboard " + index);
	}

	public void googleUploadLB(int score, int index)
	{
		GameServices.Post("upload score " + score + " to leaderboard " + index);
	}

	public void ShowGoogleLB(int index)
	{
		GameServices.Post("show leaderboard " + index);
	}

	public void GoogleLogout()
	{
		isGoogleLogin = false;
		GameServices.Post("sign out");
	}

	/// <summary>
	/// Entries of a reply {"data": entry or [entries]}, each {headUri, score, user{id,name}, rank}
	/// (Google) or {score, user{id,name}} (Facebook, ranked by position). A reply that is not a JSON
	/// object ("none", "") has no entries.
	/// </summary>
	static List<GGPLBData> ParseLB(string json)
	{
		List<GGPLBData> list = new List<GGPLBData>();
		if (json == null || !json.TrimStart().StartsWith("{"))
		{
			return list;
		}
		JSONNode data = JSON.Parse(json)["data"];
		if (data.IsObject)
		{
			list.Add(ParseEntry(data, 1));
		}
		else if (data.IsArray)
		{
			for (int i = 0; i < data.Count; i++)
			{
				list.Add(ParseEntry(data[i], i + 1));
			}
		}
		return list;
	}

	static GGPLBData ParseEntry(JSONNode n, int position)
	{
		GGPLBData entry = new GGPLBData();
		entry.id = n["user"]["id"].Value;
		entry.name = n["user"]["name"].Value;
		entry.headUri = n["headUri"].Value;
		entry.score = n["score"].AsInt;
		entry.rank = n.HasKey("rank") ? n["rank"].AsInt : position;
		return entry;
	}

	//------------------ Facebook ------------------
	public void OnMessageFacebookLogin(string msg)
	{
		isFacebookLogin = msg == "true";
	}

	/// <summary>
	/// User info reply {id, name, picture{data{url}}}.
	/// </summary>
	static GGPLBData ParseFBUser(string json)
	{
		JSONNode n = JSON.Parse(json);
		GGPLBData user = new GGPLBData();
		user.id = n["id"].Value;
		user.name = n["name"].Value;
		user.headUri = n["picture"]["data"]["url"].Value;
		return user;
	}

	public void OnMessageFBGetSelfInfo(string json)
	{
		selfFBInfo = ParseFBUser(json);
	}

	public void OnMessageFacebookGetScore(string json)
	{
		FBRankList = ParseLB(json);
	}

	/// <summary>
	/// Info of a ranked user: fills in that entry's name and picture.
	/// </summary>
	public void OnMessageFacebookGetUserInfo(string json)
	{
		GGPLBData user = ParseFBUser(json);
		GGPLBData entry = FBRankList.Find(e => e.id == user.id);
		if (entry != null)
		{
			entry.name = user.name;
			entry.headUri = user.headUri;
		}
	}

	public void OnMessageFacebookUpload(string msg)
	{
		Debug.Log("facebook score upload: " + msg);
	}
}
