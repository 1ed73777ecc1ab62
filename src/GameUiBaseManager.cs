/*
 * Shared base for in-game UI screens, offering empty virtual hooks for pausing, resuming, going
 * back, starting, showing results and distances, plus common helpers. Scores float up as text
 * under cvsGame and are destroyed two seconds later. Panels slide with DOTween tweens that run
 * regardless of the time scale, and a mask image is dimmed or cleared by changing only its alpha.
 * It also shows countdown panels for equipment on trial, with public callbacks that slide a panel
 * out on expiry or refresh its remaining time. isGameUiClick records a pause-button press in
 * progress.
 */
using DG.Tweening;
using GameInput;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUiBaseManager : MonoBehaviour
{
    public GameSenceInitor gameSenceInitor;//场景初始化控制类
    public Button btnPauseGame;//瞄准ui中的暂停按钮
    public bool isGameUiClick;//标记游戏相关组件是否被点击

    public GameObject gameController;

    public Image panelMask;
    public Button btnContinue;
    public EnvironmentManager environmentManager;

    /// <summary>
    /// 试用装备的父面板
    /// </summary>
    public GameObject TryEquips;


    public AcheryVirtualJoy virualJoy;

    /// <summary>
    /// Being protected, this is not serialized by Unity and must be set in code before showPoint
    /// runs, since the score text is created under it.
    /// </summary>
    protected GameObject cvsGame;//canves_game

    protected GameObject palPause;//palPauseGame

    public GameControl gameControl;


    protected Vector2 sizeScreen;
    protected Vector3 initPausePos;

    public bool isPause;



    /// <summary>
    /// Awake函数中执行的工作
    /// </summary>
    protected virtual void AwakeProc() { }
    /// <summary>
    /// Start函数的工作
    /// </summary>
    protected virtual void StartProc() { }

    /// <summary>
    /// 加载自己的头像
    /// </summary>
    protected virtual void LoadSelfHead() { }

    /// <summary>
    /// 进入游戏的入场动画
    /// </summary>
    protected virtual void LoadGameBorder() { }



    /// <summary>
    /// 展示积分
    /// </summary>
    /// <param name="score"></param>
    public virtual void showPoint(int score)
    {
        StartCoroutine(ShowPointsProcess(score));
    }

    IEnumerator ShowPointsProcess(int score)
    {
        // The text appears one frame after showPoint is called, not in the same frame.
        yield return null;
        string strScore;
        // Zero counts as a score, so 0 shows "0 Point", while any negative value shows " MISS!".
        if (score >= 0)
        {
            strScore = score + " Point";
        }
        else
        {
            strScore = " MISS!";
        }
        //UI的文字效果编辑好，现在初始化位置
        Text txtPoints = UIBaseManager.TextMoveUp("txtPoints", cvsGame.transform, 75.0f, strScore, 0.1f);
        //2s后消除一切
        StartCoroutine(RemoveGmoDelay(txtPoints.gameObject, 2f));
    }

    IEnumerator RemoveGmoDelay(GameObject objToRemove, float delaytime)
    {
        // WaitForSeconds follows scaled time, so this removal is delayed while Time.timeScale is
        // reduced and never finishes while it is zero.
        yield return new WaitForSeconds(delaytime);
        Destroy(objToRemove);
    }


    /// <summary>
    /// 暂停游戏
    /// </summary>
    protected virtual void pauseGame() { }
    /// <summary>
    /// 恢复游戏
    /// </summary>
    protected virtual void ResumeGame() { }






    /// <summary>
    /// pal推移到最上方
    /// </summary>
    protected void MoveToTop(GameObject ui, float endY)
    {
        RectTransform rect = ui.GetComponent<RectTransform>();
        DG.Tweening.Tween tw = rect.DOLocalMoveY(endY, 0.3f, false);
        // SetUpdate(true) makes the tween ignore Time.timeScale, so panels still slide while the
        // game is paused at scale zero. InBack pulls back slightly before leaving over 0.3 s,
        // while MoveToCenter uses OutBack, overshooting 0 before settling over 0.5 s.
        tw.SetUpdate(true);
        tw.SetEase(Ease.InBack);
    }

    /// <summary>
    /// pal移动到中间
    /// </summary>
    protected void MoveToCenter(GameObject ui)
    {
        RectTransform rect = ui.GetComponent<RectTransform>();
        float endY = 0;
        DG.Tweening.Tween tw = rect.DOLocalMoveY(endY, 0.5f, false);
        tw.SetUpdate(true);
        tw.SetEase(Ease.OutBack);
    }

    /// <summary>
    /// 背景置灰
    /// </summary>
    protected void DarkBackgroud(Image palMask)
    {
        Color cor = palMask.color;
        // Only the alpha changes here and in LightBackgroud; the mask keeps its own RGB.
        cor.a = 0.6509804f;
        palMask.color = cor;
    }

    /// <summary>
    /// 背景复原
    /// </summary>
    protected void LightBackgroud(Image palMask)
    {
        Color cor = palMask.color;
        cor.a = 0.0f;
        palMask.color = cor;
    }

    /// <summary>
    /// 按钮按下的事件处理
    /// </summary>
    protected void ButtonClicked()
    {
        isGameUiClick = true;
    }

    /// <summary>
    /// 按钮取消按下后的时间机制
    /// </summary>
    protected void CancelButtonClicked()
    {
        isGameUiClick = false;
    }


    /// <summary>
    /// 游戏结束的处理
    /// </summary>
    public virtual void OverGame()
    {

    }

    /// <summary>
    /// 点击暂停按钮按下的事件处理
    /// </summary>
    public virtual void ClickBtnPauseBegan()
    {
        ButtonClicked();
    }

    /// <summary>
    /// 点击暂停按钮取消的事件处理
    /// </summary>
    public virtual void ClickBtnPauseEnd()
    {
        // ClickBtnPauseBegan set isGameUiClick on press. The release clears it, plays the fly-in
        // sound and then calls the pauseGame hook, which does nothing unless overridden.
        CancelButtonClicked();
        //声音
        MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyIn);
        pauseGame();
    }

    public virtual void ClickBtnResumeEnd()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyOut);
        CancelButtonClicked();
        ResumeGame();
    }

    public virtual void ClickBtnGoLogo()
    {
        //声音
        MusicManager.PlaySoundWithEvent(SoundEvent.back);
        BackUiLayer();
    }
    /// <summary>
    /// 返回ui界面,只有各个组件自己知道如何返回上一个界面
    /// </summary>
    public virtual void BackUiLayer() { }



    /// <summary>
    /// 刷新尝试装备的ui
    /// </summary>
    protected void CheckIsTryEquip()
    {
        if (TryEquips == null)
        {
            return;
        }

        int exTryNum = 0;
        // Only the EquipType values cast from 1 and 2 are examined. A value that is neither bow
        // nor arrow still counts in exTryNum but gets no panel, because SetEquipTryBorder returns
        // early for it.
        for (int i = 1; i < 3; ++i)
        {
            EquipType type = (EquipType)i;
            // A type is handled only when CDManager says its trial time needs refreshing. An
            // expired trial is only marked expired. A live one gets its panel filled, is counted,
            // and starts CheckTryTimeExpired with this screen as the target.
            if (CDManager.IsNeedRefreshEquipTryTime(type))
            {
                if (CDManager.IsEquipTryExpire(type))
                {
                    EquipDataManager.ChangeRecommandStatus(type, EquipRecomStatus.expired);
                }
                else
                {
                    SetEquipTryBorder(type);
                    exTryNum++;

                    //装备尝试刷新、装备到期
                    StartCoroutine(UIBaseManager.CheckTryTimeExpired(0.5f, type, this));
                }
            }
        }


        //没有正在试用的装备
        if (exTryNum == 0)
        {
            TryEquips.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 试用装备剩余时间的刷新
    /// </summary>
    /// <param name="type"></param>
    void RefreshTrySurlusTime(EquipType type)
    {
        Image palTryEquipType;
        // The bow and arrow panels are found by child name under TryEquips; any other type returns
        // with nothing changed.
        if (type == EquipType.bow)
        {
            palTryEquipType = TryEquips.transform.Find("palTryEquipBow").GetComponent<Image>();
        }
        else if (type == EquipType.arrow)
        {
            palTryEquipType = TryEquips.transform.Find("palTryEquipArrow").GetComponent<Image>();
        }
        else
        {
            return;
        }

        Text cutDownText = palTryEquipType.transform.Find("txtCutdown").GetComponent<Text>();

        // The remaining trial time from CDManager is formatted by TransToDataTime into the
        // countdown text.
        float curTime = CDManager.CalEquipTrySurplusTime(type);
        cutDownText.text = CDManager.TransToDataTime(curTime);
    }

    /// <summary>
    /// 隐藏试用装备剩余时间
    /// </summary>
    /// <param name="type"></param>
    void HideTrySurlusTime(EquipType type)
    {
        Image palTryEquipType;
        if (type == EquipType.bow)
        {
            palTryEquipType = TryEquips.transform.Find("palTryEquipBow").GetComponent<Image>();
        }
        else if (type == EquipType.arrow)
        {
            palTryEquipType = TryEquips.transform.Find("palTryEquipArrow").GetComponent<Image>();
        }
        else
        {
            return;
        }


        // The panel slides left by its own width from its current local position over 0.5 s. For
        // example, a 200-wide panel at x 50 ends at x -150. It stays active and is only moved.
        Vector3 endPos = palTryEquipType.transform.localPosition;
        endPos.x -= palTryEquipType.rectTransform.rect.width;

        UIBaseManager.LocalMoveTo(palTryEquipType.gameObject, endPos, 0.5f, Ease.Linear);

    }

    /// <summary>
    /// 设置试用border
    /// </summary>
    /// <param name="type"></param>
    protected void SetEquipTryBorder(EquipType type)
    {
        Image palTryEquipType;
        if (type == EquipType.bow)
        {
            palTryEquipType = TryEquips.transform.Find("palTryEquipBow").GetComponent<Image>();
        }
        else if (type == EquipType.arrow)
        {
            palTryEquipType = TryEquips.transform.Find("palTryEquipArrow").GetComponent<Image>();
        }
        else
        {
            return;
        }

        // Activating first means a panel hidden earlier is shown again whenever a trial is set up.
        palTryEquipType.gameObject.SetActive(true);

        EquipData ed = EquipDataManager.GetRecommendEquip(type);
        if (ed != null)
        {
            Image imgequip = palTryEquipType.transform.Find("imgEquip").GetComponent<Image>();
            // The sprite path is ArcherySprite/EquipShop/ plus the equip's itemPath. With no
            // recommended equip the old sprite stays, but the countdown below is still refreshed.
            string path = "ArcherySprite/EquipShop/";
            path += ed.itemPath;
            imgequip.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
        }

        //刷新时间
        Text cutDownText = palTryEquipType.transform.Find("txtCutdown").GetComponent<Text>();
        float curTime = CDManager.CalEquipTrySurplusTime(type);
        cutDownText.text = CDManager.TransToDataTime(curTime);
    }

    /// <summary>
    /// EquipTry的到期回调函数
    /// </summary>
    /// <param name="type"></param>
    public void TryEquipExpiredCallback(EquipType type)
    {
        // The stored status is changed before the panel slides out, the same status
        // CheckIsTryEquip sets for trials already expired when the screen opens.
        EquipDataManager.ChangeRecommandStatus(type, EquipRecomStatus.expired);

        HideTrySurlusTime(type);
    }

    /// <summary>
    /// EquipTry的刷新回调
    /// </summary>
    /// <param name="type"></param>
    public void TryEquipRefreshCallback(EquipType type)
    {
        RefreshTrySurlusTime(type);
    }



    /// <summary>
    /// Maps a distance to a display step using inclusive upper bounds. For example, -3 or 10 gives
    /// 10, 10.5 gives 30, 22.5 gives 50, 30 gives 90, and anything above 46 gives 200. A NaN fails
    /// every comparison and also gives 200.
    /// </summary>
    protected float GetShowDistance(float distance)
    {
        if (distance <= 10.0f)
        {
            return 10.0f;
        }
        else if (distance <= 16f)
        {
            return 30.0f;
        }
        else if (distance <= 22.5f)
        {
            return 50.0f;
        }
        else if (distance <= 28.0f)
        {
            return 70.0f;
        }
        else if (distance <= 32.0f)
        {
            return 90.0f;
        }
        else if (distance <= 36.0f)
        {
            return 110.0f;
        }
        else if (distance <= 42.0f)
        {
            return 125.0f;
        }
        else if (distance <= 46.0f)
        {
            return 150.0f;
        }
        else
        {
            return 200.0f;
        }
    }

    /// <summary>
    /// 重新设置ui中的距离大小
    /// </summary>
    /// <param name="distance"></param>
    public virtual void ResetDistanceShow(float distance) { }
    public virtual void BeginGame() { }
    /// <summary>
    /// 完成通关挑战
    /// </summary>
    public virtual void FinishPassTargetGame() { }
    /// <summary>
    /// 刷新可射击的箭头数目
    /// </summary>
    public virtual void RefreshArrowCountUi() { }

    /// <summary>
    /// 展示完成射击的内容
    /// </summary>
    /// <param name="index"></param>
    /// <param name="order"></param>
    public virtual void ShowPassTarget(int index, int order = 0) { }

    /// <summary>
    /// 展示完成训练的结果
    /// </summary>
    public virtual void ShowFinishTrainProc() { }
}
