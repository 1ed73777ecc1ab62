/*
 * Tracks the current level's targets as the player shoots and turns that progress into pass, fail,
 * star and reward results. ResetTargetData must run first: it loads the level data, copies its
 * target list and sizes a counter list and a flag list to match, and every index-based method
 * reads those lists. During play the CheckChangeTargetRec methods pass each event (a scored ring,
 * a hit, an arrow out) to every target, and each target type counts only the events it cares
 * about. The pass, fail and star checks then compare each counter with its target's passData. All
 * state is static, so progress is kept for all callers until the next reset.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameLevTargetManager
{
/// <summary>
/// Number of passed targets that IsFinishTargets requires. ResetTargetData sets it to the target
/// count, so after a reset every target must pass, necessary or not.
/// </summary>
public static int passNeedStar = 1;
    private static int targetCount = 0;
    private static GameLevData gameLevData;
    private static List<GameTargetData> gameTargetList = new List<GameTargetData>();
    /// <summary>
    /// One counter per target, at the same index as gameTargetList: the summed rings for the score
    /// types and an event count for the others.
    /// </summary>
    private static List<int> gameTargetRecord = new List<int>();
    /// <summary>
    /// Flags that only SetPassed and IsPassed write and read; none of the pass or fail checks
    /// consult them.
    /// </summary>
    private static List<bool> isPass=new List<bool>();
    public static int starCount = 0;
    public static bool result=false;
    public static void ResetTargetData()
    {
        // Both lists are cleared and refilled with one zero and one false per target. Their length
        // then matches the new target list, and no counter carries over from the previous level.
        gameTargetRecord.Clear();
        isPass.Clear();
        award = 0;
        result = false;
        starCount = 0;
        gameLevData = GameDataManager.GetGameLevData();
        gameTargetList = gameLevData.gameTargetList;
        passNeedStar = gameTargetList.Count;
        targetCount = gameTargetList.Count;
        for (int i = 0; i < gameTargetList.Count; i++)
        {
            gameTargetRecord.Add(0);
            isPass.Add(false);
        }

    }

    /// <summary>
    /// 获取目标的描述信息
    /// </summary>
    /// <param name="targetData"></param>
    /// <returns></returns>
    public static string GetTargetDesc(GameTargetData targetData)
    {
        // Returns only the label and leaves the value to the caller, except RushShoot, whose text
        // already holds both numbers. With condData 8, a MoreTanRings target reads "Hit 8 ring or
        // above: ". Unknown types give an empty string.
        switch (targetData.type)
        {
            case GameTargetType.RequireSocre:
                return "Minimum point required: ";//达到最低要求的分数：

            case GameTargetType.JustSocre:
                return "Making the final score to: ";//使最后环数成绩达到：

            case GameTargetType.MoreTanRings:
                return "Hit "+targetData.condData+" ring or above: ";//命中几环以上的环数：

            case GameTargetType.MissArrowLessThan:
                return "Missed arrows less than: ";//脱靶数小于：

            case GameTargetType.HitBullEye:
                return "Hit The Bull's Eye: ";//击中靶心'

            case GameTargetType.AtRing:
                return "Hit at " + targetData.condData + " ring: ";//击中几环靶子：

            case GameTargetType.RushShoot:
                return "Minimum point " + targetData.passData + " in " + targetData.condData + " seconds";//在自定时间内达到的最低得分：
            default:
                return string.Empty;
        }
    }
    public static string GetTargetDescForMission(GameTargetData targetData)
    {
        // Gives the same labels as GetTargetDesc with passData appended, so a RequireSocre target
        // with passData 50 reads "Minimum point required: 50". RushShoot is unchanged because its
        // text already includes passData.
        switch (targetData.type)
        {
            case GameTargetType.RequireSocre:
                return  "Minimum point required: "+targetData.passData;//达到最低要求的分数：

            case GameTargetType.JustSocre:
                return  "Making the final score to: "+targetData.passData;//使最后环数成绩达到：

            case GameTargetType.MoreTanRings:
                return  "Hit "+ targetData.condData + " ring or above: "+targetData.passData;//命中几环以上的环数：

            case GameTargetType.MissArrowLessThan:
                return "Missed arrows less than: "+targetData.passData;//脱靶数小于：

            case GameTargetType.HitBullEye:
                return "Hit The Bull's Eye: "+targetData.passData;//击中靶心

            case GameTargetType.AtRing:
                return  "Hit at " + targetData.condData + " ring: "+targetData.passData;//击中几环靶子

            case GameTargetType.RushShoot:
                return "Minimum point " + targetData.passData + " in " + targetData.condData + " seconds";//在自定时间内达到的最低得分：
            default:
                return string.Empty;
        }
    }
    public static int GetTargetCount()
    {
        return targetCount;
    }
    public static GameTargetData GetTargetConf(int targetNum)
    {
        // There is no bounds check: targetNum must be below GetTargetCount(), and the list is only
        // filled once ResetTargetData has run.
        return gameTargetList[targetNum];
    }
    public static void AddUpTarget(int targetNum)
    {
        gameTargetRecord[targetNum]++;
    }
    public static bool IsPassTarget(int targetNum, bool isFinishGame = true)
    {
        
        // This local hides the static isPass list; the method never touches that list.
        bool isPass = false;
        // MissArrowLessThan passes only at game end, and only while misses stay under passData:
        // with passData 3, two misses pass and three fail. Before the end it always reports false,
        // because more misses could still come.
        if (gameTargetList[targetNum].type == GameTargetType.MissArrowLessThan)
        {
            if (isFinishGame)
            {
                if (gameTargetRecord[targetNum] < gameTargetList[targetNum].passData)
                {
                    isPass = true;
                }
                else
                {
                    isPass = false;
                }
            }
            else
            {
                isPass = false;
            }
        }
        else if (gameTargetList[targetNum].type == GameTargetType.JustSocre)
        {
            // JustSocre needs the exact total: with passData 40, a total of 38 fails here and so
            // does 42.
            if (gameTargetRecord[targetNum] == gameTargetList[targetNum].passData)//达到指定成绩       
            {
                isPass = true;
            }
            else
            {
                isPass = false;
            }
        }
        else
        {
            // Every other type passes once its counter reaches passData, for example two
            // bull's-eye hits against passData 2.
            if (gameTargetRecord[targetNum] >= gameTargetList[targetNum].passData)
            {
                isPass = true;
            }
            else
            {
                isPass = false;
            }
        }
        return isPass;
    }

    //关卡通关判定，包括通过与失败
    public static bool CheckGameSuccessAdvance()
    {
        // Early checks run only when the level sets isOverAdvance. Passing false keeps any
        // necessary MissArrowLessThan target unpassed, so such a level cannot succeed early.
        if (gameLevData.isOverAdvance)
        {
            return IsPassThisLev(false);
        }
        return false;
    }
    public static bool CheckGameFailedAdvance()
    {
        if (gameLevData.isOverAdvance)
        {
            return IsFailedThisLev();
        }
        return false;
    }
    //训练过关判断
    public static bool CheckFinishTrainAllTarget(int scores)
    {
        // Compares the given score with the passData of the third entry in the level's target
        // list, so the level needs at least three targets.
        if (scores >= gameLevData.gameTargetList[2].passData)
        {
            return true;
        }
        return false;
    }

    public static bool IsFailedThisLev()
    {
        for (int i = 0; i < targetCount; i++)
        {
            // The level fails as soon as any one necessary target can no longer be met; optional
            // targets never cause failure.
            if (gameTargetList[i].isNecessary && IsFailedAdvance(i))
            {
                return true;
            }
        }
            return false;
    }

    /// <summary>
    /// Reports a target that is already out of reach during play. A miss limit fails once misses
    /// reach passData, for example 3 misses with passData 3. Every other type returns false here.
    /// </summary>
    public static bool IsFailedAdvance(int targetNum)
    {
        bool isFailed = false;
        if (gameTargetList[targetNum].type == GameTargetType.MissArrowLessThan)
        {
            if (gameTargetRecord[targetNum] >= gameTargetList[targetNum].passData)
            {
                isFailed = true;
            }
        }
        else if (gameTargetList[targetNum].type == GameTargetType.JustSocre)
        {
            // JustSocre fails once the running total goes above passData, such as 43 against 40,
            // because ScoreTargetProc changes this counter only by adding rings.
            if (gameTargetRecord[targetNum] > gameTargetList[targetNum].passData)//超过指定成绩
            {
                isFailed = true;
            }
        }
        return isFailed;
    }

    /// <summary>
    /// 本关过关判定:所有必要目标都必须达成才能过关
    /// </summary>
    /// <returns></returns>
    public static bool IsPassThisLev(bool isFinishGame = true)
    {
        for (int i = 0; i < targetCount; i++)
        {
            // Only necessary targets are checked: an optional target that fails does not block the
            // pass, and a level with no necessary targets always passes.
            if (gameTargetList[i].isNecessary&&!IsPassTarget(i, isFinishGame))
            {
                return false;
            }
        }
        return true;
    }

    //过关判断方式：只需要和通关需求量相同
    public static bool IsFinishTargets()
    {
        // Counts every target, necessary or not, that is passed as at game end, then compares the
        // count with passNeedStar.
        int _count = 0;
        for (int i = 0; i < targetCount; i++)
        {
            if (IsPassTarget(i, true))
            {
                _count++;
            }
        }
        if (_count >= passNeedStar)
        {
            return true;
        }
        return false;
    }

    public static int GetFinishStar(bool isFinish=true)
    {
        // The star count is the number of passed targets. With isFinish false, MissArrowLessThan
        // targets add nothing.
        int _count = 0;
        for (int i = 0; i < targetCount; i++)
        {
            if (IsPassTarget(i,isFinish))
            {
                _count++;
            }
        }
        return _count;
    }



    //训练技巧过关判断
    public static bool IsFinishTrain()
    {
        if (IsPassTarget(0))//第一个训练目标必须达成
        {
            return true;
        }
        return false;
    }

    //记录目标信息：根据环数
    public static void CheckChangeTargetRecWithRing(int rings)
    {
        for (int i = 0; i < targetCount; i++)
        {
            ScoreTargetProc(rings, i);
        }
    }

    private static void ScoreTargetProc(int rings, int targetNum)
    {
        switch (gameTargetList[targetNum].type)
        {
            // Score-type targets keep a running sum of rings: hits of 9, 7 and 10 leave 26.
            case GameTargetType.RequireSocre:
            case GameTargetType.JustSocre:
            case GameTargetType.RushShoot:
                gameTargetRecord[targetNum] += rings;
                break;
            case GameTargetType.MoreTanRings:
                // Counts hits at or above condData. With condData 8, a 9 counts here but not for
                // AtRing, which needs exactly 8.
                if (rings >= gameTargetList[targetNum].condData)
                {
                    gameTargetRecord[targetNum]++;
                }
                break;
            case GameTargetType.AtRing:
                if (rings == gameTargetList[targetNum].condData)
                {
                    gameTargetRecord[targetNum]++;
                }
                break;
            default:
                break;
        }
    }

    //记录目标信息：是否命中某物
    public static void CheckChangeTargetRecHitSomeThing()
    {
        for (int i = 0; i < targetCount; i++)
        {
            HitSomethingTargetProc(i);
        }
    }
    private static void HitSomethingTargetProc(int targetNum)
    {
        switch (gameTargetList[targetNum].type)
        {
            case GameTargetType.HitBullEye:
                gameTargetRecord[targetNum]++;
                break;
            default:
                break;
        }
    }

    //记录目标信息：是否出界
    public static void CheckChangeTargetRecOutObj()
    {
        for (int i = 0; i < targetCount; i++)
        {
            OutObjTargetProc(i);
        }
    }
    private static void OutObjTargetProc(int targetNum)
    {
        switch (gameTargetList[targetNum].type)
        {
            case GameTargetType.MissArrowLessThan:
                gameTargetRecord[targetNum]++;
                break;
            default:
                break;
        }
    }


    public static void CheckHitBridleEyes()
    {
        for (int i = 0; i < targetCount; i++)
        {
        }
    }

    //-----------------------------------奖励----------------------------------------------
    public static int award = 0;
    public static void AddAwardWhenHitBridle(int ring)
    {

        // Pays one unit per ring above 6 into award: a 9 adds 3, and a 6 or lower adds nothing.
        if (ring > 6)
        {
            award += (ring - 6); //每多中一环，奖励1
        }
    }

    public static void BalanceAwardWhenFinish(bool isSuccess)
    {
        if (isSuccess)
        {
            if (GameDataManager.gameMode == GameMode.train)
            {
                EquipData newEquipData = EquipDataManager.GetCurEquipData(EquipType.gear);
                // The multiplier grows with stars: 1 star gives 0.5, 2 give 0.75 and 3 give 1.0.
                // With reward 100, 2 stars and a bonus factor of 1.2, the award is floor(90) = 90.
                // This assignment replaces anything AddAwardWhenHitBridle built up.
                float starPlus = 0.5f + 0.25f * (starCount-1);
                award = Mathf.FloorToInt(gameLevData.reward*starPlus * EquipDataManager.GetPropAdd(PropType.bounds));
            }
            else
            {
                // Only training pays on finish; other modes and failures set award to 0.
                award = 0;
            }
        }
        else
        {
            award = 0;
        }
    }



    public static bool IsPassed(int index)
    {
        return isPass[index];
    }

    public static void SetPassed(int index, bool value)
    {
        isPass[index] = value;
    }

    /// <summary>
    /// The reward is 50 per unit of difficulty, rounded to an int, so 1.5 gives 75.
    /// </summary>
    public static int BalanceMissionReward(float degreeOfDifficulty)
    {
        //根据难度，对奖励进行调节
        return (int)Mathf.Round((50*degreeOfDifficulty));
    }


    /// <summary>
    /// 计算闯关奖励金
    /// </summary>
    /// <param name="index">关数</param>
    /// <returns></returns>
    public static int BalanceMissionReward(int index)
    {
        // Pays the mission's reward scaled by the bonus prop factor and floored. Unlike
        // BalanceMissionAward, it ignores awardType.
        GameLevData levData = MissionDataManager.GetCurMissionData(index);
        EquipData newEquipData = EquipDataManager.GetCurEquipData(EquipType.gear);
        return Mathf.FloorToInt(levData.reward * EquipDataManager.GetPropAdd(PropType.bounds));
    }

    public static int BalanceMissionAward(int index)
    {
        GameLevData levData = MissionDataManager.GetCurMissionData(index);
        // Only gold awards are scaled by the bonus prop. Any other type pays the raw reward.
        if (levData.awardType == (int)AwardType.gold)
        {
            EquipData newEquipData = EquipDataManager.GetCurEquipData(EquipType.gear);
            return Mathf.FloorToInt(levData.reward * EquipDataManager.GetPropAdd(PropType.bounds));
        }
        else
        {
            return levData.reward;
        }
    }

    public static float GetRushTargetTime()
    {
        GameLevData levData = GameDataManager.GetGameLevData();
        for (int i = 0; i < levData.gameTargetList.Count; i++)
        {
            // Returns the time limit (condData) of the first RushShoot target, or 0 when the level
            // has none. It reads the level data afresh rather than the copy kept by
            // ResetTargetData.
            if (levData.gameTargetList[i].type == GameTargetType.RushShoot)
            {
                return levData.gameTargetList[i].condData;
            }
        }
        return 0;
    }

}
