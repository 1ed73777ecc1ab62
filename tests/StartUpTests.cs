using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The first scene's LoadingManager loads every table and activates the scene it chose.
public class StartUpTests
{
	static List<string> RunLoading(bool passedCourse)
	{
		return RunLoading(Host.MakeLoadingScene(passedCourse));
	}

	// The loading scene run until it lets the next scene in; the loading text shown on the way.
	static List<string> RunLoading(GameObject root)
	{
		Text txtLoding = root.transform.Find("txtLoding").GetComponent<Text>();
		var shown = new List<string>();
		Host.RunUntil(() =>
		{
			if (txtLoding != null && (shown.Count == 0 || shown[^1] != txtLoding.text))
				shown.Add(txtLoding.text);
			return SceneManager.GetActiveScene().name != SceneOperator.loadingSceneName;
		}, 20);
		return shown;
	}

	[Fact]
	public void FirstStartLoadsEveryTableAndGoesToTheTutorial()
	{
		List<string> shown = RunLoading(false);

		Assert.Equal("100%", shown[^1]);
		Assert.Contains("80%", shown);
		Assert.Equal(SceneOperator.GetGameSceneName(), SceneManager.GetActiveScene().name);
		Assert.Equal(GameMode.course, GameDataManager.gameMode);
		Assert.True(GameDataManager.isGameInit && GameDataManager.isGameDataPrepare);
		Assert.True(MissionDataManager.GetMissionCount() > 0);
		Assert.NotEmpty(RushDataManager.GetRushDatas());
		Assert.NotEmpty(ClassicDataManager.GetClassicSoloDatas());
		Assert.NotNull(EquipDataManager.GetEquipData(1));
		Assert.True(GiftDataManager.GetGiftDataCount() > 0);
		Assert.True(RechargeDataManager.GetGoldDatasCount() > 0);
		Assert.True(GameDataManager.totalTrainLevel > 0);
		Assert.True(DailyDataManager.dailyCount > 0);
		// no store here: the product list fails and the loading goes on without it
		Assert.Equal(LoadProductsStatus.loadFailed, RechargeDataManager.loadPriductsStatus);
		Assert.NotNull(GameSDKManager.s_instance);
	}

	[Fact]
	public void AfterTheTutorialTheMenuSceneOpensOnTheMainMenu()
	{
		RunLoading(true);

		Assert.Equal(UIBaseManager.menuSceneName, SceneManager.GetActiveScene().name);
		Assert.Equal("cvsMainMenu", UIBaseManager.GetTopUiName());
	}

	// Chain 7 (test builds): the main menu's reload wipes the save and loads every table again before the next scene
	// comes; the game played after it keeps what it won through the next trip through the loading scene.
	[Fact]
	public void ReloadLoadsEverythingAgainBeforeTheNextSceneAndKeepsWhatIsWonAfterIt()
	{
		Host.Start();
		var m = new MenuScene();
		GameDataManager.ChangeGold(500);
		MissionDataManager.FinishOneMission(0);

		m.menu.ClickBtnReload();
		List<string> shown = RunLoading(Host.MakeLoadingObject());
		Assert.Equal("100%", shown[^1]);
		Assert.True(GameDataManager.isReloadOver && GameDataManager.isGameDataPrepare);
		Assert.Equal(LoadProductsStatus.loadFailed, RechargeDataManager.loadPriductsStatus);
		Assert.Equal(1000, GameDataManager.gold);
		Assert.False(MissionDataManager.GetBitmapMission(0));
		// a new player again: the tutorial comes next
		Assert.Equal((SceneOperator.GetGameSceneName(), GameMode.course), (SceneManager.GetActiveScene().name, GameDataManager.gameMode));

		GameDataManager.ChangeGold(200);
		SceneOperator.GotoScene("loading");
		RunLoading(Host.MakeLoadingObject());
		Assert.Equal(SceneOperator.GetGameSceneName(), SceneManager.GetActiveScene().name);
		Assert.Equal(1200, GameDataManager.gold);
	}
}
