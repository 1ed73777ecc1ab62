using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// J1: the first scene's LoadingManager loads every table and activates the scene it chose.
public class StartUpTests
{
	static List<string> RunLoading(bool passedCourse)
	{
		GameObject root = Host.MakeLoadingScene(passedCourse);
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
}
