/*
 * Tracks two kinds of reward gifts. Level-up and win-count gifts come from JSON data and are
 * claimed one step at a time, with their progress counters saved in PlayerPrefs. Recharge gifts
 * keep their bought flags in a bitmap saved under "RechargeBitmap". LoadGiftData must run first,
 * since the other methods read the static lists it fills. A gift is claimable while the player's
 * level or total wins are ahead of the claimed counter, and ReceiveGift moves that counter on by
 * one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GiftLevData 
{
	public int min;
	public int max;
	public List<AwardType> awtype;
	public List<int> award;
}

public class RechargeAwardData 
{
	public List<AwardType> awtype;
	public List<int> award;
	public List<int> awardId;
}

public class RechargeGiftData 
{
	public int id;
	public GiftType type;
	public string desc;
	public string imgPath;
	public List<RechargeAwardData> awardDatas;
}

public class GiftData
{
	public int id;
	public GiftType type;
	public string desc;
	public List<GiftLevData> levDatas;
}

public class GiftDataManager
{
	//礼包		（等级,id,获得条件,物品) 
	static List<GiftData> giftDatas;
	/// <summary>
	/// Starts from 1 when nothing is saved; a grade gift is claimable while GameDataManager.lev is
	/// greater than this value.
	/// </summary>
	public static int levCounts;		//升级次数
	public static int winCounts;		//胜利次数

//	充值建议礼包
	static List<RechargeGiftData> rechargeGiftDatas;
	static int[] rechargeBitmap;		//充值礼包是否已购买位图

	public static void LoadGiftData () 
	{
		giftDatas = JsonUtil.ParseGiftDatas();
		LoadLevupGift();
		winCounts = PlayerPrefs.GetInt("giftWinCount",0);
		LoadRechargeGiftData();
	}

	static void LoadLevupGift () 
	{
		levCounts = PlayerPrefs.GetInt("giftLevCounts",1);
	}
//------------充值礼包 
	static void LoadRechargeGiftData () 
	{
		rechargeGiftDatas = JsonUtil.ParseRechargeGiftDatas();
		BitMapManager.LoadLoacalBitmap(rechargeGiftDatas.Count,out rechargeBitmap,"RechargeBitmap");
	}

	/// <summary>
	/// Counts gifts whose bit in rechargeBitmap is clear; list position i is also the bit index.
	/// </summary>
	public static int GetCanRechargeGiftCount () 
	{
		int count = 0;
		for (int i=0; i<rechargeGiftDatas.Count; i++) 
		{
			if(!IsRechargeGiftBuy(i))
				count+=1;
		}
		return count;
	}

	public static bool IsRechargeGiftBuy (int index) 
	{
		return BitMapManager.GetBitmap(rechargeBitmap,index);
	}

	public static void SetRechargeGiftBuy (int index) 
	{
		BitMapManager.SetBitmap(rechargeBitmap,index,true,"RechargeBitmap");
	}

	public static RechargeGiftData GetRechargetGiftData (int index) 
	{
		if(index<0 || index >= rechargeGiftDatas.Count)
			return null;
		return rechargeGiftDatas[index];
	}

	public static int GetRechargeGiftCount () 
	{
		return rechargeGiftDatas.Count;
	}
//------------等级领取礼包
	//获取可领取的礼包的数目
	public static int GetReceiveGiftCount () 
	{
		int count = 0;
		for (int i=0; i<giftDatas.Count; i++) 
		{
			if (CheckCanReceiveGift (giftDatas[i].type)) 
				count+=1;
		}
		return count;
	}
	
	public static bool CheckCanReceiveGift (GiftType type) 
	{
		switch (type) 
		{
		case GiftType.gradeLev:
			return CheckHasNewGradeGift();
		case GiftType.winGame:
			return CheckHasNewWinGift();
		default:
			return false;
		}
	}

	static bool CheckHasNewGradeGift () 
	{ 
		if(GameDataManager.lev > levCounts)
			return true;
		return false;
	}

	static bool IsHasNewWinGift () 
	{
		int curCount = GameDataManager.classicWinCount + GameDataManager.rushWinCount;
		// Claimable when classic plus rush wins exceed the claimed count and the claimed count is
		// at most GameConfig.maxAwardMultiplayWinCount; for example, 7 wins with winCounts 5 is
		// claimable.
		return curCount > winCounts && winCounts <= GameConfig.maxAwardMultiplayWinCount;
	}

	static bool CheckHasNewWinGift () 
	{ 
		if(IsHasNewWinGift())
			return true;
		return false;
	}

	public static GiftLevData GetGradeGiftLevData (GiftType type) 
	{
		GiftData data = GetGiftData(type);
		// Looks up the bracket for the next level to claim. With levCounts 4, level 5 picks the
		// first entry whose min..max range contains 5, and the first entry is used if none does.
		int level = levCounts+1;
		GiftLevData result = data.levDatas[0];
		for (int i=0; i< data.levDatas.Count; i++) 
		{
			if((level >= data.levDatas[i].min) && (level <= data.levDatas[i].max))
			{
				result = data.levDatas[i];
				break;
			}
		}
		return result;
	}

	static bool NeedRefreshGift () 
	{
		return false;
	}

 	/// <summary>
 	/// Each call claims one gift step and saves at once, so several pending gifts need several
 	/// calls; other types change nothing.
 	/// </summary>
 	public static void ReceiveGift (GiftType type = GiftType.gradeLev) 
 	{
		switch (type) 
		{
		case GiftType.gradeLev:
			levCounts += 1;
			PlayerPrefs.SetInt("giftLevCounts",levCounts);
			PlayerPrefs.Save();
			break;
		case GiftType.winGame:
			winCounts += 1;
			PlayerPrefs.SetInt("giftWinCount",winCounts);
			PlayerPrefs.Save();
			break;
		default:
			break;
		}
	}

	public static GiftData GetGiftData (GiftType type) 
	{
		for (int i=0; i<giftDatas.Count; i++) 
		{
			if(giftDatas[i].type == type)
				return giftDatas[i];
		}
		return null;
	}

	public static GiftData GetGiftData (int index) 
	{
		return giftDatas[index];
	}

	public static int GetGiftDataCount () 
	{
		return giftDatas.Count;
	}

	public static int GetCurGiftLevCount (GiftType type) 
	{
		// Any type other than gradeLev reports the win-gift step.
		if(type == GiftType.gradeLev)
			return levCounts+1;

		return winCounts+1;
	}
}
