/*
 * Picks an AI opponent tier for a game level from the player's past results, and rolls that AI's
 * shot scores. GameAiMatch is one tier's tuning, and DentargAiData lists the tiers of one game
 * level. GameDentargBase compares the player's win rate with a tier's reference rate, then moves
 * lastLev up or down using best and average evaluations and the win streak. ResetAiMatch needs
 * curGameLev set and the per-level lists filled, all indexed gameLev - 1, and must run before
 * CalAiOneShootResult, which reads curAiLev. Many virtual members here are empty or return
 * defaults so derived classes can supply them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class GameAiMatch
{
    public int id;
    public float minScore;
    public float maxScore;
    public int needIntegration;
    public float normPlayProb = 0.6f;

    public float minShootInterval = 10;
    public float maxShootInterval = 12;

    public int grow;
    public float diffcultResistance;
    //新增评价字段
    public int minEvaluate;

    /// <summary>
    /// Reference win rate for this tier, read by CalPlayerWinRate when this tier matches the
    /// player's average.
    /// </summary>
    public float reWinRate;

}

[Serializable]
public class DentargAiData
{
    public int id;
    public List<GameAiMatch> matchData;
}


public class GameAiMatchBase {

    protected int curAiLev;

    protected int curGameLev;

    protected int winRateAdjust;

    protected List<float> winRate;

    protected List<int> playCount;

    protected List<int> winCount;

    /// <summary>
    /// Per game level; a positive value takes the win branches, and zero or below takes the loss
    /// branches.
    /// </summary>
    protected List<int> winStreak;

    protected GameAiMatchBase()
    {
    }

    public int GetAiLev()
    {
        return curAiLev;
    }
}

public class GameDentargBase : GameAiMatchBase
{
    protected List<int> evaluateRecord;

    protected int arrowCount = 0;//流星炸弹射击次数

    protected List<int> bestEvaluate;

    protected List<int> bestLev;

    protected List<int> avgEvaluate;

    protected List<int> avgEvaluateCount;

    /// <summary>
    /// Per game level, the AI tier chosen last time; ResetAiMatch adjusts it and CorrectLastAiLev
    /// clamps it into curAiLev.
    /// </summary>
    protected List<int> lastLev;

    protected List<DentargAiData> aiMatchDatas;

    public virtual void InitData() { }

    public virtual void ResetAiData() { }

    protected virtual void CalAiEvaluate() { }

    public DentargAiData GetAiMatchData(int lev)
    {
        return aiMatchDatas[lev - 1];
    }

    public int GetAiMatchDataCount()
    {
        return aiMatchDatas.Count;
    }
    #region 评定相关
    protected virtual int CalAiLevEvaluate(float score, float wind, float distance, float move, float shootInterval = 0, float totoalTime = 0)
    {
        return 0;
    }

    protected virtual int  CalOneArrowEvaluate(float score, float wind, float distance, float move)
    {
        float windW = 0.1f;
        float distanceW = 0.3f;
        float moveW = 0.1f;

        //focal points
        float mDistance = 10;
        float mMoveVel = 60.0f;
        float mStandard = 10.0f;

        float moveEvaluate = 0.0f;

        // Movement above 50 gets a flat 1.1 and exactly 0 gets 1. Otherwise the factor is 1 + 0.1
        // * (60 - move) / 10, so 40 gives 1.2.
        if (move > 50)
        {
            moveEvaluate = 1.1f;
        }
        //玩家无移动
        else if (move == 0)
        {
            moveEvaluate = 1;
        }
        else
        {
            moveEvaluate = 1 + moveW * ((mMoveVel - move) / mStandard);
        }
        // Example: score 10, wind 2, distance 20 and no movement give 10 * 1.2 * 1.3 = 15.6, which
        // the cast truncates to 15.
        float evaluate = score * (1 + windW * wind) * (1 + distanceW * (distance - mDistance) / mDistance) * moveEvaluate;
        return (int)evaluate;
    } 
    #endregion


    //非纯AI影响方法
    protected virtual void UpdateLastAiLev(int newLev, int id)
    {
    }

    //以最佳成绩匹配AI
    protected virtual int CalPlayPreBestLev(int gameLev)
    {
        // levial is one more than the number of tiers, taken in order, whose minEvaluate the best
        // result reaches. Example: minEvaluate [0,100,200,300,400] with best 250 gives 4. The
        // result is then capped at Count - 1 and raised from 1 to 2.
        int levial = 1;
        DentargAiData levData = aiMatchDatas[gameLev - 1];
        for (int i = 0; i < levData.matchData.Count; i++)
        {
            if (bestEvaluate[gameLev - 1] < levData.matchData[i].minEvaluate)
            {
                break;
            }
            else
            {
                levial++;
            }
        }
        if (levial > levData.matchData.Count - 1)
        {
            levial = levData.matchData.Count - 1;
        }
        else if (levial == 1)
        {
            levial = 2;
        }
        return levial;
    }

    //以平均成绩匹配AI
    protected virtual int CalPlayAvgLev(int gameLev)
    {
        //玩家最近平均装匹配的AI等级
        int levial = 1;
        // Same tier count as CalPlayPreBestLev, but from the average evaluation.
        DentargAiData levData = aiMatchDatas[gameLev - 1];
        for (int i = 0; i < levData.matchData.Count; i++)
        {
            if (avgEvaluate[gameLev - 1] < levData.matchData[i].minEvaluate)
            {
                break;
            }
            else
            {
                levial++;
            }
        }
        if (levial > levData.matchData.Count - 1)
        {
            levial = levData.matchData.Count - 1;
        }
        else if (levial == 1)
        {
            levial = 2;
        }
        return levial;
    }

    protected bool CheckFirstPlayInThisLev()
    {
        // A best evaluation of zero or less means no result yet at this game level, so the AI
        // starts at tier 1, or tier 2 beyond game level 4, and normal matching is skipped.
        if (bestEvaluate[curGameLev - 1] <= 0)
        {
            if (curGameLev > 4)
            {
                curAiLev = 2;
            }
            else
            {
                curAiLev = 1;
            }
            UpdateLastAiLev(curAiLev, curGameLev);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 重新匹配AI等级
    /// </summary>
    public virtual void ResetAiMatch()
    {
        if (CheckFirstPlayInThisLev())
        {
            Debug.LogWarning("ai lev is:" + curAiLev);
            return;
        }
        int prePlayBestLev = CalPlayPreBestLev(curGameLev);
        int avgPlayLev = CalPlayAvgLev(curGameLev);
        float refPlayerWinRate = CalPlayerWinRate(avgPlayLev);

        // winRateAdjust is the loss-streak length that is tolerated: a reference rate of 0.4 gives
        // floor(2.5) + 1 = 3.
        winRateAdjust = Mathf.FloorToInt(1 / refPlayerWinRate) + 1;
        Debug.LogWarning("player prePlayBestLev is:" + prePlayBestLev);
        Debug.LogWarning("player lev is:" + avgPlayLev);
        Debug.LogWarning("refPlayerWinRate is:" + refPlayerWinRate);

        // A player already winning at least as often as the reference gets the over-expectation
        // rules; others get the below-expectation rules.
        if (winRate[curGameLev - 1] >= refPlayerWinRate)
        {
            GenerateAiLevOverExpectWinRate(prePlayBestLev, avgPlayLev);
        }
        else
        {
            GenerateAiLevBellowExpectWinRate(prePlayBestLev, avgPlayLev);
        }

        // The branches can push lastLev outside the tier range, for example the average minus a
        // random amount, so it is clamped before saving.
        CorrectLastAiLev();

        SaveLastLevs();
    }

    protected void CorrectLastAiLev()
    {
        DentargAiData dataLev = aiMatchDatas[curGameLev - 1];

        // Clamps to 1..matchData.Count, then copies into curAiLev, which CalAiOneShootResult uses
        // as a tier index plus one.
        if (lastLev[curGameLev - 1] < 1)
        {
            lastLev[curGameLev - 1] = 1;
        }
        else if (lastLev[curGameLev - 1] > dataLev.matchData.Count)
        {
            lastLev[curGameLev - 1] = dataLev.matchData.Count;
        }
        curAiLev = lastLev[curGameLev - 1];
        Debug.LogWarning("ai lev is:" + curAiLev);
    }

    private void CalAiLevAfterWinOverExpect(int prePlayBestLev, int avgPlayLev)
    {
        if (curGameLev <= 3)
        {
            // On game levels 1 to 3 with fewer than two plays, the AI is set to the average tier
            // minus 0 to 2, because the integer Range excludes 3.
            if (playCount[curGameLev - 1] < 2)
            {
                lastLev[curGameLev - 1] = avgPlayLev - UnityEngine.Random.Range(0, 3);
            }
            else
            {
                CalCommonAiLevAfterWinOverExpect(prePlayBestLev);
            }
        }
        else
        {
            CalCommonAiLevAfterWinOverExpect(prePlayBestLev);
        }
    }

    private void CalCommonAiLevAfterWinOverExpect(int prePlayBestLev)
    {
        // Jumps up to the best-result tier if below it, otherwise climbs one tier.
        if (lastLev[curGameLev - 1] < prePlayBestLev)
        {
            lastLev[curGameLev - 1] = prePlayBestLev;
        }
        else
        {
            lastLev[curGameLev - 1] += 1;
        }
    }

    private void CalAiLevAfterFailedOverExpect(int prePlayBestLev, int avgPlayLev)
    {
        // Loss streaks no longer than winRateAdjust keep the tier; longer ones set it from the
        // best tier. Example: with adjust 3 and streak -5, diff is -1, giving the best tier minus
        // one. If that is below the average tier, it becomes the average minus 1 or 2.
        if (winStreak[curGameLev - 1] >= -winRateAdjust)
        {
            lastLev[curGameLev - 1] = lastLev[curGameLev - 1];
        }
        else
        {
            int diff = winStreak[curGameLev - 1] + winRateAdjust + 1;
            lastLev[curGameLev - 1] = prePlayBestLev + diff;
            if(lastLev[curGameLev - 1] < avgPlayLev)
            {
                lastLev[curGameLev - 1] = avgPlayLev - UnityEngine.Random.Range(1, 3);
            }
        }
    }


    protected void GenerateAiLevOverExpectWinRate(int prePlayBestLev, int avgPlayLev)
    {
        if (winStreak[curGameLev - 1] > 0)
        {
            CalAiLevAfterWinOverExpect(prePlayBestLev, avgPlayLev);
        }
        else
        {
            CalAiLevAfterFailedOverExpect(prePlayBestLev, avgPlayLev);
        }
    }

    private void CalAiLevAfterWinBellow(int prePlayBestLev, int avgPlayLev)
    {
        // A win streak above 5 sets the best-result tier; otherwise the AI gets the average tier
        // minus 1 or 2 on game levels 1 to 4, or minus 0 to 2 above that.
        if (winStreak[curGameLev - 1] > 5)
        {
            lastLev[curGameLev - 1] = prePlayBestLev;
        }
        else
        {
            if (curGameLev >= 1 && curGameLev <= 4)
            {
                int diff = UnityEngine.Random.Range(1, 3);
                lastLev[curGameLev - 1] = avgPlayLev - diff;
            }
            else
            {
                int diff = UnityEngine.Random.Range(0, 3);
                lastLev[curGameLev - 1] = avgPlayLev - diff;
            }
        }
    }

    private void CalAiLevAfterFailBellow(int prePlayBestLev, int avgPlayLev)
    {
        // An AI above the average tier is brought down to just below average; otherwise it drops 1
        // or 2 from where it was.
        if (lastLev[curGameLev - 1] > avgPlayLev)
        {
            if (curGameLev >= 1 && curGameLev <= 4)
            {
                int diff = UnityEngine.Random.Range(1, 3);
                lastLev[curGameLev - 1] = avgPlayLev - diff;
            }
            else
            {
                int diff = UnityEngine.Random.Range(0, 3);
                lastLev[curGameLev - 1] = avgPlayLev - diff;
            }
        }
        else
        {
            int diff = UnityEngine.Random.Range(1, 3);
            lastLev[curGameLev - 1] = lastLev[curGameLev - 1] - diff;
        }
    }

    protected void GenerateAiLevBellowExpectWinRate(int prePlayBestLev, int avgPlayLev)
    {
        if (winStreak[curGameLev - 1] > 0)
        {
            CalAiLevAfterWinBellow(prePlayBestLev, avgPlayLev);
        }
        else
        {
            CalAiLevAfterFailBellow(prePlayBestLev, avgPlayLev);
        }
    }

    protected virtual void SaveLastLevs()
    {
    }

    private float CalPlayerWinRate(int avgPlayLev)
    {
        float lowestWinRate = 0;
        // The tier's reference rate is floored at GameConfig.winRateWhenOverThreshold when
        // IsEquipOverThreshold returns true; the base version returns false, which leaves the
        // floor at 0.
        if (IsEquipOverThreshold())
        {
            lowestWinRate = GameConfig.winRateWhenOverThreshold;
        }
        DentargAiData levData = aiMatchDatas[curGameLev - 1];
        float winRateTemp = 0;
        // avgPlayLev is a 1-based tier number.
        winRateTemp = levData.matchData[avgPlayLev - 1].reWinRate;
        if (winRateTemp >= lowestWinRate)
        {
            return winRateTemp;
        }
        return lowestWinRate;
    }

    protected virtual bool IsEquipOverThreshold()
    {
        return false;
    }

    public void RecordEvaluate(float score, float wind, float dist, float move)
    {
        evaluateRecord.Add(CalOneArrowEvaluate(score, wind, dist, move));
    }

    public virtual void BalanceEvaluate(bool result)
    {

    }

    public virtual float CalAiOneShootResult()
    {
        DentargAiData levData = aiMatchDatas[curGameLev - 1];
        GameAiMatch curMatch = levData.matchData[curAiLev - 1];
        // The float Range includes both ends, so the AI scores uniformly between the tier's
        // minScore and maxScore.
        return UnityEngine.Random.Range(curMatch.minScore, curMatch.maxScore);
    }
}
