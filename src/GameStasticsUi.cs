/*
 * Fills the player's statistics screen each time it is enabled. The level, the experience bar and
 * the statistic rows come from GameDataManager. The profile area shows either the signed-in Google
 * profile or showUserId with a login button. The login and logout clicks share the isLoginin flag,
 * so a second click is ignored while one is pending. After a successful login,
 * RefeshSelfWhenLoginSuc reloads the profile here and on the top bar. Escape is passed to the
 * shared UI handling.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStasticsUi : MonoBehaviour {
    public TopUiManager topUiManager;
    public Image imgBtmBaseInfo;
    public GameObject staisticsContent;
    public Image palMask;
    public Button btnGoogleLogin;
    public Button btnGoogleLogout;
    bool isLoginin;

    void InitUi()
    {
        // isLoginin is reset every time the screen is enabled, and once a login succeeds or a
        // logout is done.
        UIBaseManager.UiInit(palMask);
        //进入统计界面时，禁止重复登录
        isLoginin = false;

        InitSelfInfo();
        LoadStatiscticsContent();

        if (GameSDKManager.s_instance.isGoogleLogin)
        {
            btnGoogleLogin.gameObject.SetActive(false);
        }
        else
        {
            btnGoogleLogin.gameObject.SetActive(true);
        }
    }

	void OnEnable()
    {
        InitUi();
    }

    void OnDisable()
    {
        UIBaseManager.OnDisableProc();
    }

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
        {
            UIBaseManager.EspaseProc();
        }
	}

    void InitSelfInfo()
    {
        Text txtLev = imgBtmBaseInfo.transform.Find("txtLev").GetComponent<Text>();
        txtLev.text = "lev " + GameDataManager.lev.ToString();

        Slider sldExp = imgBtmBaseInfo.transform.Find("sldExp").GetComponent<Slider>();
        // The bar takes CalPrecentGrade directly. The text pairs GetCurLevGradeExp with
        // GetLevNeedExp for lev + 1, so at lev 4 the shown target is the level-5 requirement.
        sldExp.value = GameDataManager.CalPrecentGrade();

        Text txtExpPercent = imgBtmBaseInfo.transform.Find("txtExpPercent").GetComponent<Text>();
        txtExpPercent.text = GameDataManager.GetCurLevGradeExp().ToString() + "/" + GameDataManager.GetLevNeedExp(GameDataManager.lev + 1);

        RefreshGoogleSelfLB();
    }

    /// <summary>
    /// 刷新谷歌玩家自己的信息
    /// </summary>
    void RefreshGoogleSelfLB()
    {
        // These children are found by name under imgBtmBaseInfo. If a name is missing, Find
        // returns null and the GetComponent call on it throws.
        Text txtGoogleName = imgBtmBaseInfo.transform.Find("txtGoogleName").GetComponent<Text>();
        Image imgGoogleHead = imgBtmBaseInfo.transform.Find("imgHead").GetComponent<Image>();

        if (GameSDKManager.s_instance.isGoogleLogin)
        {
            btnGoogleLogin.gameObject.SetActive(false);

            // While signed in but with isLoadTexture still false, the name and head keep whatever
            // they showed before, and only the login button is hidden.
            if (GameSDKManager.s_instance.isLoadTexture)
            {
                //否则只是显示等待
                txtGoogleName.text = GameSDKManager.s_instance.selfGGPLB.name;
                // A cached head texture becomes a sprite covering the whole texture with a
                // centered pivot. Without one, the picture is fetched from selfGGPLB.headUri into
                // the same image by the top bar's downloader.
                if (GameSDKManager.s_instance.headTexture != null)
                {
                    imgGoogleHead.sprite = Sprite.Create(GameSDKManager.s_instance.headTexture, new Rect(0, 0, GameSDKManager.s_instance.headTexture.width, GameSDKManager.s_instance.headTexture.height), new Vector2(0.5f, 0.5f));
                }
                else
                {
                    topUiManager.downloadPicture(GameSDKManager.s_instance.selfGGPLB.headUri, imgGoogleHead);
                }
            }
        }
        else
        {
            //如果谷歌用户没有登录，就显示未登录状态
            txtGoogleName.text = GameDataManager.showUserId;
            btnGoogleLogin.gameObject.SetActive(true);
        }
    }

    public void ClickBtnGGPLogOnBegan()
    {
        UIBaseManager.MakeBtnScale(btnGoogleLogin, true);
    }

    public void ClickBtnGGPLogOnCancel()
    {
        UIBaseManager.MakeBtnScale(btnGoogleLogin, false);
    }

    public void ClickBtnGGPLogOn()
    {
        // Any login or logout already pending makes this click do nothing, so repeated taps do not
        // start a second SDK login.
        if(isLoginin)
        {
            return;
        }

        //音乐点击
        isLoginin = true;
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);

        // An already signed-in player whose profile is loaded starts no new login.
        if (GameSDKManager.s_instance.isGoogleLogin && GameSDKManager.s_instance.isLoadTexture)
        {
            return;
        }

        // This screen is handed to the SDK so it can report back. RefeshSelfWhenLoginSuc is the
        // success callback that clears isLoginin.
        GameSDKManager.s_instance.BeginGGPLoginWithUsrInfoProc(this);
    }

    public void ClickBtnGGPLogOut()
    {
        if(isLoginin)
        {
            return;
        }

        isLoginin = true;
        //音乐点击
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);

        if (!GameSDKManager.s_instance.isGoogleLogin)
        {
            return;
        }

        // The buttons are swapped around the SDK logout, and isGoogleLogin is cleared here rather
        // than left to the SDK. isLoginin drops only after the whole sequence has run.
        btnGoogleLogout.gameObject.SetActive(false);
        GameSDKManager.s_instance.GoogleLogout();
        GameSDKManager.s_instance.isGoogleLogin = false;
        btnGoogleLogin.gameObject.SetActive(true);
        isLoginin = false;
    }

    /// <summary>
    /// 登录成功时的回调函数
    /// </summary>
    public void RefeshSelfWhenLoginSuc()
    {
        // isLoadTexture must be set before the refreshes so RefreshGoogleSelfLB takes the branch
        // that fills in the name and head instead of leaving them unchanged.
        GameSDKManager.s_instance.isLoadTexture = true;
        isLoginin = false;
        RefreshGoogleSelfLB();
        topUiManager.RefreshGoogleSelfLB();
    }


    void LoadStatiscticsContent()
    {
        //1.加载userid
        GameObject btmUserId = staisticsContent.transform.Find("btmUserId").gameObject;
        Text txtUserIdData = btmUserId.transform.Find("txtData").transform.GetComponent<Text>();
        txtUserIdData.text = GameDataManager.showUserId;

        //2.加载累计赢取的金币
        SetItem("btmWinGold", GameStasticsType.winTotalGold);
        SetItem("btmClassicWin", GameStasticsType.gamesWin);
        SetItem("btmClassicWinSteak", GameStasticsType.winSteak);
        SetItem("btmClassicWinpercent", GameStasticsType.winPercent);
        SetItem("btmClassicRecord", GameStasticsType.classicRecord);
        SetItem("btmRushRecord", GameStasticsType.rushRecord);
        SetItem("btmRushBestScore", GameStasticsType.rushBestScore);
        SetItem("btmTrainingRecord", GameStasticsType.trainRecord);
        SetItem("btmMissionRecord", GameStasticsType.missionRecord);
    }

    void SetItem(string itemName,GameStasticsType type)
    {
        // Each row needs a child named txtData whose text comes from GetStasticString. Adding a
        // row therefore needs a matching child name and a GameStasticsType value.
        GameObject go = staisticsContent.transform.Find(itemName).gameObject;
        Text txtData = go.transform.Find("txtData").transform.GetComponent<Text>();
        txtData.text = GameDataManager.GetStasticString(type);
    }
}
