/*
 * Adapts the classic result screen to rush mode by reading the result, the local player's index
 * and both scores from RushDataManager. The base class drives the flow through StartProc and
 * UpdateProc.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class RushFinishManager : ClassicFinishManager{
    #region Base

    void OnEnable()
    {
        StartProc();
    }
    void OnDisable()
    {
        UIBaseManager.OnDisableProc();
    }
    // Update is called once per frame
    void Update()
    {
        UpdateProc();
    }

    #endregion

    protected override GameResult GetResult()
    {
        return RushDataManager.gameResult;
    }
    protected override int GetSelf()
    {
        return RushDataManager.GetCurRushData().self;
    }
    /// <summary>
    /// There are only two sides: the local index gets selfScore and any other index gets
    /// otherScore.
    /// </summary>
    public override int GetPlayerScore(int index)
    {
        int score = 0;
        if (self == index)
        {
            score = RushDataManager.selfScore;
        }
        else
        {
            score = RushDataManager.otherScore;
        }
        return score;
    }
    public override void ClickBtnPlayAgain()
    {
        UIBaseManager.RemoveCurUI();
        UIBaseManager.PushAndGotoCvs("cvsRushMatch", true, false);
    }
    /// <summary>
    /// Play again appears only when gold covers the current rush fee, while the back button and
    /// isCanBack are always enabled after the delay.
    /// </summary>
    protected override IEnumerator ShowPlayAgainDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        //jundge gold is enough
        if (RushDataManager.GetCurRushData().fee <= GameDataManager.gold)
        {
            btnPlayAgain.gameObject.SetActive(true);
        }
        btnBack.gameObject.SetActive(true);
        isCanBack = true;
    }
}
