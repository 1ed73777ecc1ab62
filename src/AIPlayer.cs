/*
 * Simulates an AI archer in the arrow challenge by planning its whole run up front and replaying
 * it one shot at a time. InitData draws the player's random traits and resets its ChallegeAIData.
 * InitLevData then picks a ring total inside the current level's band, works out how many arrows
 * that run needs, and fills arrowRst with per-arrow results: 0 to 8 earn no bonus, 9 and 10 earn
 * one, and 11 marks a perfect. SimulateOneShoot walks arrowRst through CalOneShootResult, spending
 * one arrow per shot and refunding bonus arrows until none remain. The difficulty-based methods
 * are a separate path that rolls each shot from the traits.
 */
using UnityEngine;
using System.Collections.Generic;
public class AIPlayer
{
    private int id;
    /// <summary>
    /// Percent chance, before difficulty, that a difficulty-based shot is a normal one;
    /// IsNormPlayer lowers it as difficulty rises.
    /// </summary>
    private int normPlayProb = 100;
    /// <summary>
    /// How far below 11 a normal shot can drop; CalNormPalyResult and CalFaultPalyResult widen it
    /// with difficulty.
    /// </summary>
    private int normFluctuateRange = 1;
    /// <summary>
    /// Percentage that scales down how much difficulty hurts; at 100, difficulty would have no
    /// effect.
    /// </summary>
    private int diffcultResistance;
    /// <summary>
    /// 1-based level; InitLevData reads challegeLevValue[level - 1], so the value must be at least
    /// 1.
    /// </summary>
    public int level=1;
    public string playerName=string.Empty;
    /// <summary>
    /// Target ring total drawn by InitLevData; the total actually produced by arrowRst is only
    /// logged.
    /// </summary>
    public int preTotalRings;
    /// <summary>
    /// Arrows the planned run shoots; it is reset to the built list's size when the two differ.
    /// </summary>
    public int preTotalArrowCount;
    /// <summary>
    /// Per-arrow results in shooting order; an 11 scores 10 rings and refunds two arrows.
    /// </summary>
    public List<int> arrowRst;
    public ChallegeAIData aiChallengeData;
   
    public void InitLevData()
    {
        // Created first so that a level past the table leaves an empty list, which makes
        // CalOneShootResult return 0 for every shot.
        arrowRst = new List<int>();
        if (level > GameConfig.challegeLevValue.Length)
        {
            return;
        }
        int lastTotalRings=0;
        if (level > 1)
        {
            lastTotalRings = GameConfig.challegeLevValue[level - 2];
        }
        int curTotalRings = GameConfig.challegeLevValue[level - 1];
        // The int overload of Random.Range excludes the upper bound, so with the shown table level
        // 1 draws 0 to 199 and level 2 draws 200 to 299.
        preTotalRings = Random.Range(lastTotalRings, curTotalRings);
        Debug.Log("preTotalRings=" + preTotalRings);
        // Ceiling of rings / 10 is the fewest arrows that can reach the total, because one arrow
        // scores at most 10; 237 rings need 24.
        int lowArrowCount= preTotalRings / 10;
        if (preTotalRings % 10 > 0)
        {
            lowArrowCount++;
        }
        int lowBorder=0;
        int upBorder = 0;
        int realAdd = 0;
        //上5层就按总环数/10和满分箭数的范围来算，下5层从实际的箭数来算
        if (preTotalRings >= ChallengeDataManager.fullRings - 3)
        { 
            lowBorder = 0;
            upBorder = 2;
        }
        else
        {
            lowBorder = 1;
            upBorder = 4;
        }
        // Extra arrows beyond the minimum leave room for lost rings, and fewer are added when the
        // total is close to ChallengeDataManager.fullRings.
        realAdd = Random.Range(lowBorder, upBorder + 1);
        preTotalArrowCount = lowArrowCount + realAdd;
        // Clamped between the starting arrow count and ChallengeDataManager.fullArrowCounts, since
        // a run can't shoot fewer arrows than it starts with.
        if (preTotalArrowCount > ChallengeDataManager.fullArrowCounts)
        {
            preTotalArrowCount = ChallengeDataManager.fullArrowCounts;
        }
        else if (preTotalArrowCount < GameConfig.challengeArrowCount)
        {
            preTotalArrowCount = GameConfig.challengeArrowCount;
        }
        // curTotalRingsTem is the score if every arrow hit 10, so diffValue is the number of rings
        // the run must lose. diffArrowCount is how many bonus arrows the hits must earn, because
        // each shot costs one. Example: 87 rings over 11 arrows gives 110, so diffValue is 23, and
        // with 5 starting arrows diffArrowCount is 6.
        int curTotalRingsTem = preTotalArrowCount * 10;
        int diffValue = curTotalRingsTem - preTotalRings;
        int diffArrowCount=preTotalArrowCount - GameConfig.challengeArrowCount;
        int lowRealAdd=0; 
        int upRealAdd=0;
        int realAddCount=0;
        int notAddCount=0;
      
        int lowValue = 0; 
        int diffTens=0;

        // The number of bonus-earning arrows has two lower bounds: ceil(diffArrowCount / 2) if
        // every hit is a perfect worth 2, and arrows minus diffValue / 2 because each no-bonus
        // arrow loses at least 2 rings. In the example lowValue is 11, which gives max(3, 0) = 3.
        lowValue = (curTotalRingsTem - preTotalRings) / 2;
        lowRealAdd = diffArrowCount / 2;
        if (diffArrowCount % 2 > 0)
        {
            lowRealAdd++;
        }
        if (lowRealAdd < preTotalArrowCount - lowValue)
        {
            lowRealAdd = preTotalArrowCount - lowValue;
        }
        // The upper bound is diffArrowCount, with every hit earning 1. At the arrow cap it is
        // raised to arrows minus diffValue / 10, the fewest hits possible when a no-bonus arrow
        // loses at most 10 rings; in the example diffTens is 2.
        diffTens = (curTotalRingsTem - preTotalRings) / 10;
        upRealAdd = diffArrowCount;

        if (preTotalArrowCount == ChallengeDataManager.fullArrowCounts)
        {
            if (upRealAdd < preTotalArrowCount - diffTens)
            {
                upRealAdd = preTotalArrowCount - diffTens;
            }
        }

        if (lowRealAdd == upRealAdd)
        {
            realAddCount = lowRealAdd;
        }
        else
        {
            realAddCount = Random.Range(lowRealAdd, upRealAdd + 1);
        }
        // Example: bounds of 3 and 6 might give realAddCount 4, which leaves 7 no-bonus arrows.
        notAddCount = preTotalArrowCount - realAddCount;

        Debug.Log("realAddCount = :" + realAddCount);
        Debug.Log("notAddCount = :" + notAddCount);

        int lastNine=0;
        int lastTen=0;
        int goodCount=0;
        int lastPerf=0;
        int notPerfectDiff = notAddCount * 10;
        int diffValueTemp = 0;

        goodCount = -1;
        int minGoodCount=-1;

        int resRealAdd = -1;
        // Looks for a split of scoring arrows into 9/10 and perfect that gives the needed bonus
        // arrows: goodCount arrows give 1 each and the rest give 2 each.
        if (preTotalArrowCount == ChallengeDataManager.fullArrowCounts)
        {
            // The sum 2 * realAddCount - goodCount falls as goodCount grows, so the loop stops at
            // the first failure. resRealAdd then holds the largest qualifying number of 9/10 hits,
            // and minGoodCount the smallest.
            while (minGoodCount < realAddCount)
            {
                goodCount++;
                lastPerf = realAddCount - goodCount;

                if (goodCount + lastPerf * 2 >= diffArrowCount)
                {
                    if (minGoodCount == -1)
                        minGoodCount = goodCount;
                    if (resRealAdd < realAddCount)
                    {
                        resRealAdd++;
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            // Example: with realAddCount 4 and diffArrowCount 6, goodCount + 2 * (4 - goodCount) =
            // 6 holds at goodCount 2, which gives two 9/10 hits and two perfects.
            while (minGoodCount < realAddCount)
            {
                goodCount++;
                lastPerf = realAddCount - goodCount;

                // Only an exact bonus-arrow count is accepted here. If none matches, minGoodCount
                // stays -1.
                if (goodCount + lastPerf * 2 == diffArrowCount)
                {
                    if (minGoodCount == -1)
                        minGoodCount = goodCount;
                    resRealAdd = minGoodCount;
                    break;
                }
           
            }
        }

        

        // notPerfectDiff is the most the no-bonus arrows can lose, at 0 rings each. If that falls
        // short, the remainder must come from 9s, each losing one ring, so lastNine is at least
        // the shortfall.
        if (notPerfectDiff < diffValue)
        {
            diffValueTemp = diffValue - notPerfectDiff;
                
            if (resRealAdd > diffValueTemp)
            {
                lastNine = diffValueTemp;
                goodCount = Random.Range(lastNine, resRealAdd + 1);
                lastTen = goodCount - lastNine;
            }
            else
            {
                goodCount = resRealAdd;
                lastNine = goodCount;
                lastTen = 0;
            }
        }
        else
        {
            // Here the no-bonus arrows already lose at least 2 each (ring 8), and diffValue2 is
            // the slack left for nines, capped at the allowed number of hits. Example: 7 arrows
            // lose at least 14 of 23, so the slack is 9, capped at resRealAdd 2; goodCount is then
            // 2 and lastNine is 0 to 2.
            int perfectMaxVal=notAddCount * 2;
            int diffValue2=diffValue - perfectMaxVal;
            if (resRealAdd <= diffValue2)
            {
                diffValue2=resRealAdd;
            }
            if (minGoodCount == resRealAdd)
            {
                goodCount = minGoodCount;
            }
            else
            {
                goodCount = Random.Range(minGoodCount, diffValue2 + 1);
            }
            // At most diffValue2 nines, so the non-scoring arrows keep their minimum loss of 2 each.
            lastNine=Random.Range(0, Mathf.Min(goodCount, diffValue2) + 1);
            lastTen=goodCount-lastNine;
        }

       
        // Perfects take the hits that are left over. curDiffValue is what the no-bonus arrows must
        // lose after each nine has taken one ring; with one nine, 23 becomes 22.
        lastPerf = realAddCount - goodCount;

        int curDiffValue= diffValue - lastNine;

        List<int> arrowRstNoOrder = new List<int>();

        int lowBoder=2;
        int notAddLeft=notAddCount;

        // Splits curDiffValue over the no-bonus arrows. Each arrow loses 2 to 10 rings, and its
        // share is bounded so the arrows still to come can absorb the rest. For the first of 7
        // arrows with 22 to lose, lowTemp = 22 - 60 is raised to 2 and upTemp = 22 - 12 = 10; for
        // the last arrow both bounds equal what remains.
        for (int i = 0; i < notAddCount; i++)
        {
            int lastRing = 0;
            int lowTemp=0;

            lowTemp = curDiffValue -  (notAddLeft - 1) * 10;
            
            if (lowTemp < lowBoder)
            {
                lowTemp = lowBoder;
            }
            else if (lowTemp > 10)
            {
                lowTemp = 10;
            }

            int upTemp=curDiffValue - lowBoder * (notAddLeft - 1);

            upTemp = upTemp>10?10:upTemp;

            if (upTemp <= lowTemp)
            {
                lastRing = lowTemp;
            }
            else
            {
                lastRing = Random.Range(lowTemp, upTemp + 1);
            }
            // Stored as the ring scored, 10 minus the loss, so 0 to 8.
            int curRstValue=10 - lastRing;
            arrowRstNoOrder.Add(curRstValue);
            curDiffValue -= lastRing;
            notAddLeft--;
        }

        // Order matters below: no-bonus entries stay at the front, followed by nines, tens and
        // perfects.
        for (int i = 0; i < lastNine; i++)
        {
            arrowRstNoOrder.Add(9);
        }
        for (int i = 0; i < lastTen; i++)
        {
            arrowRstNoOrder.Add(10);
        }
        for (int i = 0; i < lastPerf; i++)
        {
            arrowRstNoOrder.Add(11);
        }

        int realTotalRings=0;
        
        //处理中间数据的转换机制
      
        int lastNine1 = lastNine;
        int lastTen1 = lastTen;
        int lastPerf1 = lastPerf;
        int notPerfect1 = notAddCount;
        // totalCount1 counts the arrows in hand while ordering. Each pick costs one and hits
        // refund 1 or 2, mirroring SimulateOneShoot with the shown config, so the order must keep
        // the hand from emptying before the list is used up.
        int totalCount1 = GameConfig.challengeArrowCount;
        if (preTotalArrowCount != arrowRstNoOrder.Count)
        {
            preTotalArrowCount = arrowRstNoOrder.Count;
        }

        if (lastNine1 < 0 || lastTen1 < 0 || lastPerf1 < 0 || notPerfect1 < 0)
        {
            Debug.Log("error, lastNine or lastTen or lastPerf or lastFault is small than 0");
        }
        for (int i = 0; i < preTotalArrowCount; i++)
        {

           
            int randIndex=-1;
            bool bRandom = false;

            // With one arrow left and a hit still unused, a hit is forced so the run can continue.
            if (totalCount1 == 1 && (lastNine1 > 0||lastTen1>0||lastPerf1>0))
            {
                bRandom = false;
                randIndex = GetAddType(ref lastNine1, ref lastTen1, ref lastPerf1);
            }
            else if (lastNine1 == 0 && lastTen1 == 0 && lastPerf1 == 0)
            {
                bRandom = true;
            }
            else
            {
                // One draw over all remaining entries picks a range; the ranges for 9, 10 and 11
                // are sized by their remaining counts.
                int randMax =Random.Range(0, notPerfect1 + lastNine1 + lastTen1 + lastPerf1);

                if (randMax < notPerfect1)
                {
                    //非完美满箭产生优先被用掉
                    if (notAddLeft == 0)
                    {
                        bRandom = false;
                        randIndex = GetAddType(ref lastNine1, ref lastTen1, ref lastPerf1);
                    }
                    else
                    {
                        bRandom = true;
                    }
                }
                else if (randMax >= notPerfect1 && randMax < notPerfect1 + lastNine1)
                {
                    randIndex = 0;
                    bRandom = false;
                }
                else if (randMax >= notPerfect1 + lastNine1 && randMax < notPerfect1 + lastNine1 + lastTen1)
                {
                    randIndex = 1;

                    bRandom = false;
                }
                else
                {

                    randIndex = 2;
                    bRandom = false;
                }
            }

            int rstRigth=-1;
            totalCount1--;
            if (bRandom)
            {
                // No-bonus entries stay at indices 0 to notPerfect1 - 1 because RemoveAt keeps
                // order, so a random index there lands on one of them.
                rstRigth = Random.Range(0, notPerfect1);
                if (rstRigth < 0 || rstRigth >= arrowRstNoOrder.Count)
                {
                    Debug.Log("error, index " + rstRigth + " is out of arrowRstNoOrder fault");
                }
                int value = arrowRstNoOrder[rstRigth];
                arrowRst.Add(value);
                realTotalRings += value;
                notPerfect1--;
            }
            else
            {
                if (randIndex == 0)
                {
                    // Hit entries are found by value, since any matching entry is interchangeable.
                    rstRigth= arrowRstNoOrder.IndexOf(9);
                    if (rstRigth < 0 || rstRigth >= arrowRstNoOrder.Count)
                    {
                        Debug.Log("error, index " + rstRigth + " is out of arrowRstNoOrder 9");
                    }
                    arrowRst.Add(9);
                    realTotalRings+=9;
                    lastNine1--;
                    totalCount1++;
                }
                else if (randIndex == 1)
                {
                    rstRigth = arrowRstNoOrder.IndexOf(10);
                    if (rstRigth < 0 || rstRigth >= arrowRstNoOrder.Count)
                    {
                        Debug.Log("error, index " + rstRigth + " is out of arrowRstNoOrder 10");
                    }
                    arrowRst.Add(10);
                    realTotalRings += 10;
                    lastTen1--;
                    totalCount1++;
                }
                else
                {
                    rstRigth = arrowRstNoOrder.IndexOf(11);
                    if (rstRigth < 0 || rstRigth >= arrowRstNoOrder.Count)
                    {
                        Debug.Log("error, index " + rstRigth + " is out of arrowRstNoOrder 11");
                    }
                    arrowRst.Add(11);
                    // A perfect adds 10 rings and, after the earlier decrement, leaves one extra
                    // arrow in hand.
                    realTotalRings+=10;
                    lastPerf1--;
                    totalCount1 += 2;
                }
            }
            // Removing each picked entry keeps every planned result used exactly once.
            if (rstRigth >= 0)
            {
                arrowRstNoOrder.RemoveAt(rstRigth);
            }
            
        }

        Debug.Log("id :" + id +" realTotalRings = :" + realTotalRings);
    }

    private int GetAddType(ref int lastNine, ref int lastTen, ref int lastPerf)
    {
       // Returns 0, 1 or 2 for a nine, ten or perfect: it rolls evenly, then moves away from a
       // type whose count is zero. An empty nine falls to ten, else perfect; an empty ten falls to
       // nine, else perfect; an empty perfect falls to ten, else nine. So whenever at least one
       // count is above zero, the returned type still has an entry left.
       int index= Random.Range(0, 3);
        if (index == 0)
        {
            if (lastNine == 0)
            {
                if (lastTen > 0)
                {
                    index = 1;
                }
                else
                {
                    index = 2;
                }
            }
            
        }
        if (index == 1)
        {
            if (lastTen == 0)
            {
                if (lastNine > 0)
                {
                    index = 0;
                }
                else
                {
                    index = 2;
                }
            }
           
        }
        if (index == 2)
        {
            if (lastPerf == 0)
            {
                if (lastTen > 0)
                {
                    index = 1;
                }
                else
                {
                    index = 0;
                }
            }
        }

        return index;
    }

  
    public void InitData(int index, string name)
    {
        id = index;
        // With int Random.Range and the shown config, normPlayProb is 30 to 94, normFluctuateRange
        // 0 to 5 and diffcultResistance 0 to 94.
        normPlayProb = Random.Range(GameConfig.minNormPlayProb, GameConfig.maxNormPlayProb);
        normFluctuateRange = Random.Range(GameConfig.minNormFluctuateRange, GameConfig.maxNormFluctuateRange);
        diffcultResistance = Random.Range(GameConfig.minDiffcultResistance, GameConfig.maxDiffcultResistance);
        playerName = name;
        // Fresh state with no arrows shot and surplusArrowCount at the starting count. InitLevData
        // must also run before any shot is simulated, because it creates arrowRst.
        aiChallengeData = new ChallegeAIData();
        aiChallengeData.round = 0;
        aiChallengeData.surplusArrowCount = GameConfig.challengeArrowCount;
        aiChallengeData.curRoundArrows = 0;
        aiChallengeData.totalArrows = 0;
        aiChallengeData.totalRings = 0;
        aiChallengeData.curArrowRing = 0;
        aiChallengeData.isFinish = false;
    }

    public void InitData(int index)
    {
        id = index;
        normPlayProb = Random.Range(GameConfig.minNormPlayProb, GameConfig.maxNormPlayProb);
        normFluctuateRange = Random.Range(GameConfig.minNormFluctuateRange, GameConfig.maxNormFluctuateRange);
        diffcultResistance = Random.Range(GameConfig.minDiffcultResistance, GameConfig.maxDiffcultResistance);
        // The default name numbers players from 1.
        playerName = "Player "+(index+1).ToString();
        aiChallengeData = new ChallegeAIData();
        aiChallengeData.round = 0;
        aiChallengeData.surplusArrowCount = GameConfig.challengeArrowCount;
        aiChallengeData.curRoundArrows = 0;
        aiChallengeData.totalArrows = 0;
        aiChallengeData.totalRings = 0;
        aiChallengeData.curArrowRing = 0;
        aiChallengeData.isFinish = false;
       
    }

    public void RefreshAiRoundData()
    {
        // Takes the current round index from ChallengeDataManager and restarts the per-round arrow
        // count; running totals are kept.
        aiChallengeData.round = ChallengeDataManager.curIndex;
        aiChallengeData.curRoundArrows = 0;
    }
    public void SimulateOneShoot(float difficulty)
    {
        // Once finished, further calls change nothing.
        if (aiChallengeData.isFinish)
        {
            return;
        }
        int curArrowRing = CalOneShootResult();
        aiChallengeData.surplusArrowCount -= 1;
        int addArrowCount = 0;
        // A 9 or 10 refunds addArrowWhenGood. An 11 refunds addArrowWhenPerf and is recorded as 10
        // rings with the perfect flag set. Example with the shown config: surplus 1 and a perfect
        // leaves 1 - 1 + 2 = 2.
        if (curArrowRing >= 9 && curArrowRing < 11)
        {
            addArrowCount = GameConfig.addArrowWhenGood;
            aiChallengeData.isCurArrowPerf = false;
        }
        else if (curArrowRing == 11)
        {
            addArrowCount = GameConfig.addArrowWhenPerf;
            curArrowRing = 10;
            aiChallengeData.isCurArrowPerf = true;
        }
        else
        {
            aiChallengeData.isCurArrowPerf = false;
        }
        aiChallengeData.curArrowRing = curArrowRing;
        aiChallengeData.totalRings += curArrowRing;
        aiChallengeData.surplusArrowCount += addArrowCount;
        aiChallengeData.round = ChallengeDataManager.curIndex;
        aiChallengeData.curRoundArrows += 1;
        aiChallengeData.totalArrows += 1;
        // The run ends when no arrows remain after the refund.
        if (aiChallengeData.surplusArrowCount <= 0)
        {
            aiChallengeData.isFinish = true;
        }
    }

    public int CalOneShootResult(float difficulty)
    {
        // A normal roll scores 11 minus a spread, and a fault roll scores below that spread's
        // range.
        if (IsNormPlayer(difficulty))
        {
            return CalNormPalyResult(difficulty);

        }
        else
        {
            return CalFaultPalyResult(difficulty);
        }

    }

    private bool IsNormPlayer(float difficulty)
    {
        bool bResult = true;
        // prob is 0 to 99 and the test uses <=, so a chance of c lets c + 1 of 100 rolls pass.
        int prob = Random.Range(0, 100);
        if (difficulty < 1)
        {
            difficulty = 1f;
        }
        int curNormPlayProb = normPlayProb;
        float normPlayProbK = 10f;
        // Difficulty below 1 counts as 1, and each step above 1 removes 10 points scaled by (100 -
        // resistance)%, with a floor of 20. Example: 80 at difficulty 3 with resistance 50 gives
        // 80 - floor(10 * 2 * 50 / 100) = 70.
        float diffNum = normPlayProbK * (difficulty - 1) * (100 - diffcultResistance) / 100;
        curNormPlayProb -= Mathf.FloorToInt(diffNum);
        int minNormProb = 20;
        if (curNormPlayProb < minNormProb)
        {
            curNormPlayProb = minNormProb;
        }
        if (prob <= curNormPlayProb)
        {
            bResult = true;
        }
        else
        {
            bResult = false;
        }

        return bResult;
    }

    private int CalNormPalyResult(float difficulty)
    {
        int tempRing = 0;
        if (difficulty < 1)
        {
            difficulty = 1f;
        }
        int curNormFluctuateRange = normFluctuateRange;
        float normFluctuateRangeK = 3f;
        // The spread uses the same scaling with factor 3 and is capped at 11, so the ring stays
        // between 1 and 11. Example: spread 2 at difficulty 2 with resistance 0 becomes 5, which
        // gives rings 7 to 11.
        float diffNum = normFluctuateRangeK * (difficulty - 1) * (100 - diffcultResistance) / 100;
        curNormFluctuateRange += Mathf.FloorToInt(diffNum);

        int maxNormFluctuateRange = 11;
        if (curNormFluctuateRange > maxNormFluctuateRange)
        {
            curNormFluctuateRange = maxNormFluctuateRange;
        }

        int fluctuateRing = Random.Range(0, curNormFluctuateRange);
        tempRing = 11 - fluctuateRing;
        return tempRing;
    }
    private int CalFaultPalyResult(float difficulty)
    {
        // Uses the same spread without raising difficulty to 1, then returns a ring below 11 -
        // spread: a spread of 5 gives 0 to 5, and a spread of 11 gives 0.
        int curNormFluctuateRange = normFluctuateRange;
        float normFluctuateRangeK = 3f;
        float diffNum = normFluctuateRangeK * (difficulty - 1) * (100 - diffcultResistance) / 100;
        curNormFluctuateRange += Mathf.FloorToInt(diffNum);

        int maxNormFluctuateRange = 11;
        if (curNormFluctuateRange > maxNormFluctuateRange)
        {
            curNormFluctuateRange = maxNormFluctuateRange;
        }
        int lowRing = 11 - curNormFluctuateRange;
        if (lowRing == 0)
        {
            return 0;
        }
        else
        {
            return Random.Range(0, lowRing);
        }
        
    }
    public int CalOneShootResult()
    {
        // totalArrows is the index of the next planned arrow; once it passes the end of arrowRst,
        // each shot scores 0.
        if (aiChallengeData.totalArrows < arrowRst.Count)
            return arrowRst[aiChallengeData.totalArrows];
        else
        {
            return 0;
        }

    }
}
