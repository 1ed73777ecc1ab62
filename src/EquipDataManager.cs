/*
 * Holds all equipment state in static fields: configuration parsed from JSON, the owned set, each
 * player's equipped id per type, a display order per type and one daily recommendation per type,
 * with PlayerPrefs as the persistent store. LoadEquipConf must run first, because the other
 * methods index lists that it builds. Type values are 1-based and lookups use type - 1. Equipment
 * ids likewise index equipDataList at id - 1. Purchases go through ObtainNewEquip, which records
 * ownership, equips the item and reorders the display list around the current recommendation; a
 * trial set by TryUnlock is undone later by CheckIsTryUnlock.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EquipDataManager
{
    public const int playerCount = 1;

    public const int equipTypeCount = 3;


    static EquipConfData equipConfData;
    static List<PropTypeData> propTypeDataList;
    /// <summary>
    /// Indexed [player][type - 1]; each row is allocated by ReadLocalPlayerEquips, so rows are null
    /// until LoadEquipConf runs.
    /// </summary>
    public static int[][] curEquipsIds = new int[playerCount][];
    /// <summary>
    /// Zero-based row into curEquipsIds; the PlayerPrefs keys use this value plus one.
    /// </summary>
    public static int curPlayerIndex = 0;

    /// <summary>
    /// Equipment ids per type in configuration order; nothing in this class reorders these lists
    /// after grouping.
    /// </summary>
    public static List<List<int>> equipGrpByType;
    /// <summary>
    /// Same ids as equipGrpByType but rearranged for display: the recommendation first, then owned
    /// items, then unowned ones.
    /// </summary>
    public static List<List<int>> equipGrpByTypeShow;
    static List<int> ownedEquips;
    /// <summary>
    /// One id per type at index type - 1, or -1 when that type has no recommendation.
    /// </summary>
    static List<int> recommendedEquips;
    static List<EquipRecomStatus> equipRecomStatus;
    static List<LevPushData> levPushDatas;
    /// <summary>
    /// DateTime.Now text of the last recommendation refresh, passed to CDManager.IsDayRefresh on
    /// the next load.
    /// </summary>
    static string recommendedDate = string.Empty;

    /// <summary>
    /// Set by TryUnlock and cleared by CheckIsTryUnlock, which re-equips the best owned item of
    /// tryUnlockId's type.
    /// </summary>
    public static bool isTryUnlock = false;
    public static int tryUnlockId = -1;


    public static void LoadEquipConf()
    {
        propTypeDataList = JsonUtil.parsePropTypeDatas();
        equipConfData = JsonUtil.parseEquipDatas();

        // Order matters here. Owned ids must exist before recommendations are built, because those
        // compare against the best owned item. Recommendations must exist before
        // RefreshGrpShowData can move them to the front.
        ReadLocalPlayerEquips();
        GroupEquipByType();
        //加载推荐装备列表
        LoadRecommendedEquip();
        ResetLevPushEquip();

        // Types run 1..equipTypeCount with no gaps, so each pass covers one type slot.
        for (int i = 1; i <= equipTypeCount; i++)
        {
            RefreshGrpShowData((EquipType)i);
        }
        Debug.Log("LoadEquipConf equip conf ok");
    }

    /// <summary>
    /// 读取本地装备数据
    /// </summary>
    static void ReadLocalPlayerEquips()
    {
        // 读取已经拥有的装备
        ownedEquips = new List<int>();

        // Every player starts from the configured new-player kit, and those ids join the owned set
        // without duplicates.
        for (int i = 0; i < playerCount; i++)
        {
            curEquipsIds[i] = new int[equipTypeCount];
            for (int j = 0; j < equipTypeCount; j++)
            {
                curEquipsIds[i][j] = equipConfData.newPlayerEquipId[j];
                if (ownedEquips.IndexOf(equipConfData.newPlayerEquipId[j]) < 0)
                {
                    ownedEquips.Add(equipConfData.newPlayerEquipId[j]);
                }
            }
        }

        //若有已拥有的记录
        string playerEquipIdKey = "OwnedEquipIds";
        List<int> localOwnedEquipIds = PlayerPrefsX.GetIntList(playerEquipIdKey);
        // A saved list is merged on top of the defaults, so starter items stay owned even when the
        // save lacks them; an empty save is seeded with the defaults instead.
        if (localOwnedEquipIds.Count != 0)
        {
            for (int i = 0; i < localOwnedEquipIds.Count; i++)
            {
                if (ownedEquips.IndexOf(localOwnedEquipIds[i]) < 0)
                {
                    ownedEquips.Add(localOwnedEquipIds[i]);
                }
            }
        }
        else
        {
            // 如果没有已拥有的记录，设置初始id
            PlayerPrefsX.SetIntList(playerEquipIdKey, ownedEquips);
        }

        // 读取所有角色的所有装备数据
        for (int p = 1; p <= playerCount; p++)
        {
            // Keys are 1-based, so "PlayerEquipIds1" holds row 0, matching the key built in
            // SetCurEquipId.
            string key = "PlayerEquipIds" + p;
            int[] localCurEquips = PlayerPrefsX.GetIntArray(key);
            // A saved array replaces the starter kit slot by slot; with nothing saved, the starter
            // kit is written so the key exists on the next load.
            if (localCurEquips.Length != 0)
            {
                for (int i = 0; i < localCurEquips.Length; i++)
                {
                    curEquipsIds[p - 1][i] = localCurEquips[i];
                }
            }
            else
            {
                PlayerPrefsX.SetIntArray(key, curEquipsIds[p - 1]);
            }
        }
    }



    /// <summary>
    /// groups the equip by type.
    /// </summary>
    static void GroupEquipByType()
    {
        equipGrpByType = new List<List<int>>();
        equipGrpByTypeShow = new List<List<int>>();
        for (int i = 0; i < equipTypeCount; i++)
        {
            equipGrpByType.Add(new List<int>());

            equipGrpByTypeShow.Add(new List<int>());
        }

        List<EquipData> equipDatas = equipConfData.equipDataList;

        for (int i = 0; i < equipDatas.Count; i++)
        {
            // type - 1 picks the bucket, so every configured type must lie in 1..equipTypeCount;
            // configuration order is kept within each bucket.
            equipGrpByType[((int)(equipDatas[i].type)) - 1].Add(equipDatas[i].id);
            equipGrpByTypeShow[((int)(equipDatas[i].type)) - 1].Add(equipDatas[i].id);
        }
    }


    /// <summary>
    /// 推荐装备
    /// </summary>
    static void LoadRecommendedEquip()
    {
        recommendedDate = PlayerPrefs.GetString("recommendedDate", string.Empty);
        recommendedEquips = PlayerPrefsX.GetIntList("recommendedEquips");
        List<int> tempStatus = PlayerPrefsX.GetIntList("recommendedStatus");
        equipRecomStatus = new List<EquipRecomStatus>();
        // Pads both lists to one entry per type, using invalid status and id -1, so index type - 1
        // can be read even when the save is shorter or missing.
        for (int i = 0; i < equipTypeCount; i++)
        {
            if (i > tempStatus.Count - 1)
            {
                equipRecomStatus.Add(EquipRecomStatus.invalid);
            }
            else
            {
                equipRecomStatus.Add((EquipRecomStatus)tempStatus[i]);
            }


            if (i > recommendedEquips.Count - 1)
            {
                recommendedEquips.Add(-1);
            }
        }



        // A new day rebuilds the recommendations and resets statuses to noUse;
        // AdjustRecomendStatus then works on whichever statuses are current.
        CheckRefreshRecommended();
        AdjustRecomendStatus();
    }


    static void AdjustRecomendStatus()
    {
        for (int i = 1; i <= equipTypeCount;i++ )
        {
            EquipType curType = (EquipType)i;
            // When a type's trial time has run out, its status becomes expired and the slot falls
            // back to the highest-id owned item of that type.
            if (CDManager.IsNeedRefreshEquipTryTime(curType) && CDManager.IsEquipTryExpire(curType))
            {
                ChangeRecommandStatus(curType, EquipRecomStatus.expired);
                int bestId = GetBestOwnedEquip(curType).id;
                SetCurEquipId(curType, bestId);
            }
        }

    }


    static void CheckRefreshRecommended()
    {
        bool isNeedRefresh = CDManager.IsDayRefresh(recommendedDate);
        if (isNeedRefresh)
        {
            RefreshRecommended();
        }
    }


    /// <summary>
    /// 推荐装备逻辑
    /// </summary>
    /// <param name="curEquip"></param>
    /// <returns></returns>
    static bool IsEquipCouldRecommended(EquipData curEquip)
    {
        // Eligible if priced in diamonds or, in any other currency, above 50000. For example, a
        // price of 60000 qualifies and 50000 does not.
        if (curEquip.currency == CurrencyType.diamond)
        {
            return true;
        }
        if (curEquip.price > 50000)
        {
            return true;
        }

        return false;
    }


    static void RandomRecommendedByType(EquipType type)
    {
        // Appends exactly one entry to recommendedEquips on every path, so it must be called once
        // per type, in type order, to keep index type - 1 aligned.
        List<int> equips = GetEquipsByGrpType(type);
        EquipData bestEquip = GetBestOwnedEquip(type);
        if (bestEquip == null)
        {
            Debug.LogWarning("not found best equip in type:" + type);
            recommendedEquips.Add(-1);
            return;
        }
        List<int> recommendEquip = new List<int>();
        for (int i = 0; i < equips.Count; i++)
        {
            EquipData curEquip = GetEquipData(equips[i]);
            if (IsEquipCouldRecommended(curEquip))
            {
                // Only items with a higher id than the best owned one count, which treats a higher
                // id as better, the same way GetBestOwnedEquip does.
                if (bestEquip.id < curEquip.id)
                {
                    recommendEquip.Add(curEquip.id);
                }
            }
        }
        if (recommendEquip.Count > 0)
        {
            // The integer Range excludes its upper bound, so each candidate index from 0 to Count
            // - 1 has an equal chance.
            int index = UnityEngine.Random.Range(0, recommendEquip.Count);
            recommendedEquips.Add(recommendEquip[index]);
        }
        else
        {
            recommendedEquips.Add(-1);
        }
    }

    static void SpecifyRecommendedByType(EquipType type)
    {
        List<int> equips = GetEquipsByGrpType(type);
        EquipData bestEquip = GetBestOwnedEquip(type);
        if (bestEquip == null)
        {
            Debug.LogWarning("not found best equip in type:" + type);
            recommendedEquips.Add(-1);
            return;
        }
        bool isFind = false;
        // Takes the first threshold item, in configuration order, whose id beats the best owned
        // one, instead of a random pick.
        for (int i = 0; i < equips.Count; i++)
        {
            EquipData curEquip = GetEquipData(equips[i]);
            if (curEquip.isThreshold == 1)
            {
                if (bestEquip.id < curEquip.id)
                {
                    recommendedEquips.Add(curEquip.id);
                    isFind = true;
                    break;
                }
            }
        }
        if (!isFind)
        {
            recommendedEquips.Add(-1);
        }
    }


    static void RefreshRecommendedType(EquipType type)
    {
        // Gear gets no recommendation, arrows get a random eligible item and bows get the next
        // threshold item; each branch appends one entry.
        if (type == EquipType.gear)
        {
            recommendedEquips.Add(-1);
        }
        else if (type == EquipType.arrow)
        {
            RandomRecommendedByType(type);
        }
        else if (type == EquipType.bow)
        {
            SpecifyRecommendedByType(type);
        }
    }


    static void RefreshRecommended()
    {
        //重置推荐表、刷新时间

        recommendedEquips.Clear();

        equipRecomStatus.Clear();

        List<int> tempStatus = new List<int>();

        for (int i = 1; i <= equipTypeCount; i++)
        {
            RefreshRecommendedType((EquipType)i);

            equipRecomStatus.Add(EquipRecomStatus.noUse);

            tempStatus.Add((int)EquipRecomStatus.noUse);
        }

        PlayerPrefsX.SetIntList("recommendedEquips", recommendedEquips);
        PlayerPrefsX.SetIntList("recommendedStatus", tempStatus);
        // This saved date is what CheckRefreshRecommended compares on a later load to decide
        // whether a new day has started.
        recommendedDate = System.DateTime.Now.ToString();
        PlayerPrefs.SetString("recommendedDate", recommendedDate);
        // Save writes the modified PlayerPrefs to disk at once, not only when the application
        // quits.
        PlayerPrefs.Save();
    }



    static void ResetLevPushEquip()
    {
        levPushDatas = new List<LevPushData>();
        for (int i = 0; i < equipConfData.equipDataList.Count; i++)
        {
            // Only items flagged levpush with an unlock level above 1 are listed, each pairing
            // that unlock level with the item id.
            if (equipConfData.equipDataList[i].levpush == 1 && equipConfData.equipDataList[i].unlock > 1)
            {
                LevPushData tempData = new LevPushData();
                tempData.lev = equipConfData.equipDataList[i].unlock;
                tempData.equipId = equipConfData.equipDataList[i].id;
                levPushDatas.Add(tempData);
            }
        }
    }

    public static LevPushData GetEquipLevPushData(int lev)
    {
        // Linear search that returns the first entry for that level, or null when no listed item
        // unlocks there.
        for (int i = 0; i < levPushDatas.Count; i++)
        {
            if (levPushDatas[i].lev == lev)
            {
                return levPushDatas[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获取各类型装备中最优装备
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static EquipData GetBestOwnedEquip(EquipType type)
    {
        // Keeps the highest id of the requested type among the owned ids; bestId only marks
        // whether one has been found yet. Returns null when nothing of that type is owned.
        // Example: with owned {1, 4, 7}, where 4 and 7 are arrows, asking for arrows gives item 7.
        int bestId = -1;
        EquipData bestEquip = null;
        for (int i = 0; i < ownedEquips.Count; i++)
        {
            EquipData curData = GetEquipData(ownedEquips[i]);
            if (curData.type == type)
            {
                if (bestId == -1)
                {
                    bestId = curData.id;
                    bestEquip = curData;
                }
                else if (curData.id > bestEquip.id)
                {
                    bestId = curData.id;
                    bestEquip = curData;
                }
            }
        }

        return bestEquip;
    }

    public static List<int> GetEquipsByGrpType(EquipType type)
    {
        // Returns the live list and not a copy, so changes made by callers affect later
        // recommendation scans.
        return equipGrpByType[((int)type) - 1];
    }

    /// <summary>
    /// 打开购买或者说获得或者说购买装备是使用的
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static EquipData GetEquipData(int id)
    {
        // An id is a position in equipDataList plus one, so id 1 is the first entry and 0 or -1 is
        // out of range.
        return equipConfData.equipDataList[id - 1];
    }

    public static string GetPropName(int type)
    {
        // Prop types are 1-based in the same way as equipment ids.
        return propTypeDataList[type - 1].name;
    }

    public static PropTypeData GetPropTypeData(int type)
    {
        return propTypeDataList[type - 1];
    }

    /// <summary>
    /// 是否已拥有
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static bool IsOwnedEquip(int id)
    {
        if (ownedEquips.IndexOf(id) >= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获得一个从未拥有的装备
    /// </summary>
    /// <param name="equipId"></param>
    public static void ObtainEquip(int equipId)
    {
        // Duplicates are ignored, and the full owned list is saved only when something was added.
        if (ownedEquips.IndexOf(equipId) < 0)
        {
            ownedEquips.Add(equipId);
            PlayerPrefsX.SetIntList("OwnedEquipIds", ownedEquips);
        }
    }

    /// <summary>
    /// 在装备界面取得装备用的
    /// </summary>
    /// <param name="equipType"></param>
    /// <returns></returns>
    public static int GetCurEquipId(EquipType equipType)
    {
        return curEquipsIds[curPlayerIndex][((int)equipType) - 1];
    }

    public static void SetCurEquipId(EquipType equipType, int equipId)
    {
        // Changes the current player's slot and immediately saves that player's whole array.
        curEquipsIds[curPlayerIndex][((int)equipType) - 1] = equipId;
        int playerIndex = curPlayerIndex + 1;
        string key = "PlayerEquipIds" + playerIndex;
        PlayerPrefsX.SetIntArray(key, curEquipsIds[curPlayerIndex]);
    }



    /// <summary>
    /// 关卡开始时取得每个装备提供的加成
    /// </summary>
    /// <param name="equipType"></param>
    /// <returns></returns>
    public static EquipData GetCurEquipData(EquipType equipType)
    {
        int equipId = curEquipsIds[curPlayerIndex][((int)equipType) - 1];
        // Same lookup as GetCurEquipId, followed by the id - 1 index into the configuration.
        return equipConfData.equipDataList[equipId - 1];
    }

    /// <summary>
    /// 关卡中获取装备属性数据
    /// </summary>
    /// <param name="equipData"></param>
    /// <param name="propType"></param>
    /// <returns></returns>
    public static float GetEquipPropData(EquipData equipData, PropType propType, int index = 0)
    {
        int lev = 0;
        // The item's level for this prop comes from its own level list; level 0, meaning the prop
        // is absent, gives no bonus.
        for (int i = 0; i < equipData.levelDataList.Count; i++)
        {
            if ((int)propType == equipData.levelDataList[i].propType)
            {
                lev = equipData.levelDataList[i].level;
                break;
            }
        }
        if (lev == 0)
        {
            return 0;
        }
        if (index == 0)
        {
            // Level N reads entry N - 1 of the prop type's table; index 0 selects effectData and
            // any other value selects effectData2.
            return propTypeDataList[((int)propType) - 1].levelDataList[lev - 1].effectData;
        }
        else
        {
            return propTypeDataList[((int)propType) - 1].levelDataList[lev - 1].effectData2;
        }
    }



    /// <summary>
    /// 刷新装备显示位置
    /// </summary>
    /// <param name="type"></param>
    public static void RefreshGrpShowData(EquipType type)
    {
        // Reorders the display list in place. The recommendation moves to the front, unowned items
        // rotate to the back, and owned items keep their relative order.
        List<int> curEquipGrp = equipGrpByTypeShow[((int)type) - 1];
        
        int equipId = 0;
        int hasGetIndex = 0;
        int shouldSet = 0;
        int totalCount = curEquipGrp.Count;
        int recommendId = recommendedEquips[((int)type) - 1];
        // Each pass either advances shouldSet or moves the inspected item to the end, so exactly
        // totalCount items are inspected. Example: with [1,2,3,4], owned {1,2} and recommendation
        // 4, items 1 and 2 stay and 3 goes to the end, giving [1,2,4,3]. Then 4 moves to the
        // front, ending at [4,1,2,3].
        for (; hasGetIndex < totalCount; hasGetIndex++)
        {
            if (recommendId == curEquipGrp[shouldSet])
            {
                equipId = recommendId;
                curEquipGrp.Remove(recommendId);
                // Inserting at 0 shifts the earlier items right by one, so shouldSet++ lands on
                // the next unexamined item.
                curEquipGrp.Insert(0, equipId);
                shouldSet++;
            }
            else if (!IsOwnedEquip(curEquipGrp[shouldSet]))
            {
                equipId = curEquipGrp[shouldSet];
                curEquipGrp.Remove(equipId);
                curEquipGrp.Add(equipId);
            }
            else
            {
                shouldSet++;
            }
        }
    }

    /// <summary>
    /// 刷新位置策略
    /// </summary>
    /// <param name="equipData"></param>
    /// <param name="recommandData"></param>
    public static void RefreshGrpAfteBetterRecommand(EquipData equipData, EquipData recommandData)
    {
        RefreshGrpAfterBuy(equipData);
        RefreshGrpWhenDisoRecommand(recommandData);
    }

    public static void RefreshGrpWhenDisoRecommand(EquipData recommandData)
    {
        List<int> curEquipGrp = equipGrpByTypeShow[(int)recommandData.type - 1];
        // Puts the former recommendation back just before the first unowned item with a higher id,
        // or at the end when there is none.
        curEquipGrp.Remove(recommandData.id);
        int tempId = 0;
        int count = curEquipGrp.Count;
        int i = 0;
        for (; i < count; i++)
        {
            tempId = curEquipGrp[i];
            if (!IsOwnedEquip(tempId) && tempId > recommandData.id)
            {
                break;
            }
        }
        curEquipGrp.Insert(i, recommandData.id);
    }


    /// <summary>
    /// 购买以后调整显示位置
    /// </summary>
    /// <param name="equipData"></param>
    public static void RefreshGrpAfterBuy(EquipData equipData)
    {
        List<int> curEquipGrp = equipGrpByTypeShow[(int)equipData.type - 1];
        int tempEquipId = 0;
        int soltIndex = 0;
        int equipId = equipData.id;
        int startIndex = 0;
        int recommendId = recommendedEquips[((int)equipData.type) - 1];


        // For non-gear types, slot 0 holds the recommendation, so the search starts after it; when
        // the bought item is the recommendation itself, the recommendation is cleared and the
        // search starts at 0.
        if (equipData.type != EquipType.gear && recommendId != -1)
        {
            startIndex = 1;
        }
        curEquipGrp.Remove(equipId);
        if (equipId == recommendId)
        {
            DislodgeRecommended(equipData);
            startIndex = 0;
        }
        soltIndex = startIndex;

        int count = curEquipGrp.Count;
        // The bought item goes before the first unowned item or the first higher id. Example: with
        // [4,1,2,3], recommendation 4 and owned {1,2}, buying 4 removes it and clears the
        // recommendation. The search then stops at 3 because it is unowned, giving [1,2,4,3].
        for (; soltIndex < count; soltIndex++)
        {
            tempEquipId = curEquipGrp[soltIndex];
            if (!IsOwnedEquip(tempEquipId))
            {
                break;
            }
            if (tempEquipId > equipId)
            {
                break;
            }
        }

        curEquipGrp.Insert(soltIndex, equipId);
    }

    public static void DislodgeRecommended(EquipData equipData)
    {
        // Only the id is cleared and saved; the status list and the display order are left
        // unchanged.
        recommendedEquips[((int)equipData.type) - 1] = -1;
        PlayerPrefsX.SetIntList("recommendedEquips", recommendedEquips);
    }

    public static List<int> GetEquipGrpShow(EquipType type)
    {
        return equipGrpByTypeShow[(int)type - 1];
    }

    public static void ChangeRecommandStatus(EquipType type, EquipRecomStatus status)
    {
        // Only the upper bound of the type is checked. The whole status list is rewritten as ints,
        // so the save matches the in-memory list after each change.
        if ((int)type > equipTypeCount)
        {
            Debug.LogError("ChangeRecommandStatus failed, type=" + type);
            return;
        }

        equipRecomStatus[((int)type) - 1] = status;
        
        List<int> statusValues = new List<int>();
        for (int i = 0; i < equipTypeCount; i++)
        {
            statusValues.Add((int)equipRecomStatus[i]);
        }
        PlayerPrefsX.SetIntList("recommendedStatus", statusValues);
    }

    public static EquipRecomStatus GetRecommandStatus(EquipType type)
    {
        if ((int)type > equipTypeCount)
        {
            Debug.LogError("GetRecommandStatus failed, type=" + type);
            return EquipRecomStatus.invalid;
        }

        return equipRecomStatus[((int)type) - 1];
    }

    public static EquipData GetRecommendEquip(EquipType type)
    {
        int id = recommendedEquips[((int)type) - 1];
        // -1 means no recommendation and maps to null instead of an out-of-range lookup.
        if (id == -1)
        {
            return null;
        }
        return EquipDataManager.GetEquipData(id);
    }

    public static int GetEquipShowIndex(EquipType type, int equipId)
    {
        // Returns -1 when the id is not in that type's display list.
        return GetEquipGrpShow(type).IndexOf(equipId);
    }

    /// <summary>
    /// 买获得购买装备
    /// </summary>
    /// <param name="equipData"></param>
    public static void ObtainNewEquip(EquipData equipData)
    {
        // The recommendation is read before ownership changes; the item is then owned and equipped
        // before the display list is reordered. Buying a lower id keeps the recommendation, while
        // buying the recommended item itself clears it inside RefreshGrpAfterBuy.
        var bestEquip = EquipDataManager.GetRecommendEquip(equipData.type);
        EquipDataManager.ObtainEquip(equipData.id);
        EquipDataManager.SetCurEquipId(equipData.type, equipData.id);

        if (bestEquip != null)
        {
            // A better purchase makes the recommendation obsolete, so it is moved back into order
            // (the bought item placed while it still holds the front) and dropped.
            if (equipData.id > bestEquip.id)
            {
                EquipDataManager.RefreshGrpAfteBetterRecommand(equipData, bestEquip);
                EquipDataManager.DislodgeRecommended(bestEquip);
            }
            else
            {
                EquipDataManager.RefreshGrpAfterBuy(equipData);
            }
        }
        else
        {
            EquipDataManager.RefreshGrpAfterBuy(equipData);
        }
    }

    public static string GetPropDataDesc(PropType propType, float propAddtion)
    {
        // Stability is shown as a whole level, so 3.0 appears as lev.3.
        if (propType == PropType.stability)
        {
            return "lev." + (int)propAddtion;
        }
        else if (propType == PropType.windResistance)
        {
            // Wind resistance is a multiplier shown as the reduction it gives: 0.8 becomes (1 -
            // 0.8) * 100 = 20, shown as -20%.
            int wind = Mathf.RoundToInt((1 - propAddtion) * 100);
            return "-" + wind + "%";
        }
        else
        {
            // Other bonuses are fractions rounded to a percent: 0.29 shows as +29%.
            int otherProp = Mathf.RoundToInt(propAddtion * 100);
            return "+" + otherProp + "%";
        }
    }

    public static  void CheckIsTryUnlock()
    {
        // Undoes a trial. The tried item's slot is set back to the best owned item of its type,
        // and the trial fields are cleared.
        if (isTryUnlock)
        {
            EquipData equipData = GetEquipData(tryUnlockId);
            SetCurEquipId(equipData.type, GetBestOwnedEquip(equipData.type).id);
            isTryUnlock = false;
            tryUnlockId = -1;
        }
    }

    public static void TryUnlock(int equipId)
    {
        // Only records the trial id; it neither owns nor equips the item.
        isTryUnlock = true;
        tryUnlockId = equipId;
        
    }

    public static float GetPropAdd(PropType type)
    {
        // Returns a multiplier: 1 plus the current arrow's bounds bonus or the current bow's skill
        // bonus, so a bonus of 0.25 gives 1.25. Any other prop gives 1.
        if (type == PropType.bounds)
        {

            return (1 + EquipDataManager.GetEquipPropData(EquipDataManager.GetCurEquipData(EquipType.arrow), PropType.bounds));
        }
        else if (type == PropType.skill)
        {
            return (1 + EquipDataManager.GetEquipPropData(EquipDataManager.GetCurEquipData(EquipType.bow), PropType.skill));
        }
        return 1.0f;
    }

    public static bool IsHidproperty(PropType type)
    {
        // Only stability counts as hidden.
        if(type == PropType.stability)
        {
            return true;
        }
        return false;
    }
}
