using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Rules the start-up rests on: the day's sign-in and tasks refreshed by LoadingManager on a new day, the services'
// replies parsed by GameSDKManager (fed by the game's SDKTestCaseManager), and the sound switches.
public class StartUpRulesTests
{
	static readonly string Yesterday = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");

	// The program started again on the same phone: the save of these keys kept (then edited as given), the
	// static state reloaded by LoadingManager.
	static void Restart(string[] keys, Action editSave = null)
	{
		var kept = new Dictionary<string, object>();
		foreach (string key in keys)
			if (PlayerPrefs.HasKey(key))
				kept[key] = PlayerPrefs.GetString(key, null) ?? (object)PlayerPrefs.GetInt(key);
		Host.MakeLoadingScene();
		foreach (var kv in kept)
			if (kv.Value is string s)
				PlayerPrefs.SetString(kv.Key, s);
			else
				PlayerPrefs.SetInt(kv.Key, (int)kv.Value);
		editSave?.Invoke();
		Host.RunUntil(() => SceneManager.GetActiveScene().name != SceneOperator.loadingSceneName, 20);
	}

	static readonly string[] DayKeys = { "signCount", "lastSignDate", "dailyDate", "dailyProgress", "dailyStatus" };

	[Fact]
	public void ANewDayMovesTheSignInOnAndStartsNewDailyTasks()
	{
		Host.Start();
		Assert.False(SignInDataManager.IsTodaySigned());
		Assert.Equal(1, SignInDataManager.GetTodaySignData().id);
		Assert.True(SignInDataManager.SignToday());
		Assert.False(SignInDataManager.SignToday());
		DailyDataManager.AddCompPercetCount(TaskType.completeTraining, 3);
		DailyDataManager.AddCompPercetCount(TaskType.completeClassic, 1);
		Assert.True(DailyDataManager.CheckCompleteTask(TaskType.completeTraining));

		// same day: signed once, the tasks kept
		Restart(DayKeys);
		Assert.True(SignInDataManager.IsTodaySigned());
		Assert.Equal(0, SignInDataManager.curSignDay);
		Assert.False(SignInDataManager.SignToday());
		Assert.Equal(3, DailyDataManager.GetCompPercetCount(TaskType.completeTraining));
		Assert.Equal(1, DailyDataManager.GetCompPercetCount(TaskType.completeClassic));
		Assert.Equal(1, DailyDataManager.dailyCompleteCount);

		// next day: the next reward, the tasks new
		Restart(DayKeys, () =>
		{
			PlayerPrefs.SetString("lastSignDate", Yesterday);
			PlayerPrefs.SetString("dailyDate", Yesterday);
		});
		Assert.False(SignInDataManager.IsTodaySigned());
		Assert.Equal(2, SignInDataManager.GetTodaySignData().id);
		Assert.Equal(0, DailyDataManager.GetCompPercetCount(TaskType.completeTraining));
		Assert.Equal(0, DailyDataManager.GetCompPercetCount(TaskType.completeClassic));
		Assert.False(DailyDataManager.CheckCompleteTask(TaskType.completeTraining));
		Assert.Equal(0, DailyDataManager.dailyCompleteCount);
		Assert.True(SignInDataManager.SignToday());

		// the day after the table's last day starts it again
		Restart(DayKeys, () =>
		{
			PlayerPrefs.SetInt("signCount", 7);
			PlayerPrefs.SetString("lastSignDate", Yesterday);
		});
		Assert.Equal(1, SignInDataManager.GetTodaySignData().id);
	}

	[Fact]
	public void ServiceRepliesFillTheSignInAndLeaderboards()
	{
		Host.Start();
		GameSDKManager sdk = GameSDKManager.s_instance;

		SDKTestCaseManager.TestGGPLoginSuccess();
		Assert.True(sdk.isGoogleLogin);
		SDKTestCaseManager.TestLoadGGPSelfLBSuccess();
		Assert.Equal(("TestPlayer10001", 11, 20), (sdk.selfGGPLB.name, sdk.selfGGPLB.score, sdk.selfGGPLB.rank));
		Assert.Equal("http://avatars.example/gp/avatar1.png", sdk.selfGGPLB.headUri);
		SDKTestCaseManager.TestUpdateGGPSelfLBSuccess();
		Assert.Equal(5, sdk.selfGGPLB.rank);

		SDKTestCaseManager.TestLoadGGPLBSuccess();
		Assert.Equal(6, sdk.GGPLBList.Count);
		Assert.Equal(("Henry Marsh", 100, 1), (sdk.GGPLBList[0].name, sdk.GGPLBList[0].score, sdk.GGPLBList[0].rank));
		Assert.Equal(("Leo Ford", 66, 6), (sdk.GGPLBList[5].name, sdk.GGPLBList[5].score, sdk.GGPLBList[5].rank));
		SDKTestCaseManager.TestLoadGGPLBNoneSuccess();
		Assert.Empty(sdk.GGPLBList);

		// the opponent search: one player found, then none
		SDKTestCaseManager.TestLoadGGPOneSuccess();
		Assert.True(sdk.isFindOpponent);
		Assert.Equal("TestPlay", sdk.GGPLBList[0].name);
		SDKTestCaseManager.TestLoadGGPOneNoneSuccess();
		Assert.False(sdk.isFindOpponent);

		SDKTestCaseManager.TestGGPLoginFailed();
		Assert.False(sdk.isGoogleLogin);

		SDKTestCaseManager.TestFBLoginSuccess();
		Assert.True(sdk.isFacebookLogin);
		SDKTestCaseManager.TestFBGetSelfInfoSuccess();
		Assert.Equal(("100000000000001", "Alex Stone"), (sdk.selfFBInfo.id, sdk.selfFBInfo.name));
		Assert.Equal("https://avatars.example/fb/avatar1.jpg", sdk.selfFBInfo.headUri);
		SDKTestCaseManager.TestFBGetRankScoreSuccess();
		Assert.Equal(7, sdk.FBRankList.Count);
		Assert.Equal(("Bella Reed", 95, 2), (sdk.FBRankList[1].name, sdk.FBRankList[1].score, sdk.FBRankList[1].rank));
		Assert.Equal(7, sdk.FBRankList[6].rank);
		// a ranked user's info fills in that row's picture only
		SDKTestCaseManager.TestFBGetRankUsrInfoSuccess(6);
		Assert.Equal("https://avatars.example/fb/avatar1.jpg", sdk.FBRankList[6].headUri);
		Assert.Equal("", sdk.FBRankList[5].headUri);
		SDKTestCaseManager.TestFBGetNoneRankScoreSuccess();
		Assert.Empty(sdk.FBRankList);
		SDKTestCaseManager.TestFBLoginFailed();
		Assert.False(sdk.isFacebookLogin);
	}

	// The level-up border offering a bow on trial (cvsTrainFinish/btmGiveAway, LevelUpSubscriber sets equipId).
	static GiveGiftBorder MakeGiftBorder(int equipId)
	{
		var border = new GameObject("btmGiveAway");
		border.transform.SetParent(Host.Make("cvsTrainFinish").transform, false);
		border.SetActive(false);
		Host.Build(border, "btnTry:Button,Image");
		GiveGiftBorder gift = Host.Add<GiveGiftBorder>(border);
		gift.equipId = equipId;
		border.SetActive(true);
		Host.Run(Host.Frame);
		return gift;
	}

	[Fact]
	public void TheVideoReplyCallsBackTheMethodOfItsCaller()
	{
		Host.Start();
		GameServices.videoAvailable = true;
		int hunterBow = 2;
		Assert.NotEqual(hunterBow, EquipDataManager.GetCurEquipId(EquipType.bow));

		GameObject flag = new GameObject("imgFlagProm", typeof(UnityEngine.UI.Image));	// the prompt prefab of a failed video
		flag.SetActive(false);
		EngineHost.SetPrefab("prefeb/UI/imgFlagProm", flag);
		GiveGiftBorder first = MakeGiftBorder(hunterBow);
		Assert.True(first.btnTry.interactable);
		first.ClickTryEquip();
		SDKTestCaseManager.TestViewAdvFailed();
		Assert.False(first.btnTry.gameObject.activeSelf);
		// the service's own answer comes later and reaches nobody: the request was answered
		Host.Run(2.1f);
		Assert.NotEqual(hunterBow, EquipDataManager.GetCurEquipId(EquipType.bow));

		GiveGiftBorder second = MakeGiftBorder(hunterBow);
		second.ClickTryEquip();
		SDKTestCaseManager.TestViewAdvSuccess();
		Assert.Equal(hunterBow, EquipDataManager.GetCurEquipId(EquipType.bow));
		Assert.True(EquipDataManager.isTryUnlock);
		Assert.False(second.btnTry.gameObject.activeSelf);
	}

	// Settings: a switch turned off silences its sounds, and stays off when the program starts again.
	[Fact]
	public void SwitchedOffSoundsStaySilentAcrossARestart()
	{
		Host.Start();
		Assert.True(MusicManager.isSoundEnable && MusicManager.isMusicEnable);
		MusicManager.ChangeSoundEnable();
		MusicManager.ChangeMusicEnable();
		MusicManager.isSoundEnable = MusicManager.isMusicEnable = true; // a new process starts from the defaults
		Restart(new[] { "soundEnable", "musicEnable" });

		Assert.False(MusicManager.isSoundEnable || MusicManager.isMusicEnable);
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
		MusicManager.PlaySound("sound/reward");
		MusicManager.PlayMusic(1);
		Assert.Empty(EngineHost.AudioPlays);

		MusicManager.ChangeMusicEnable();
		MusicManager.ChangeSoundEnable();
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
		Assert.Equal(new[] { "game", "clickBtn" }, EngineHost.AudioPlays);
	}
}
