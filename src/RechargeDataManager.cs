/*
 * Loads purchasable items, splits them into gold, diamond and gift lists, then fetches store
 * prices from the SDK in a coroutine. The split lists hold the same RechargeData objects as
 * rechargeDataList, so a price written through SetPayDataLocalPrice shows in every list.
 * ProductsCallback fills m_pruducts, which LoadProducts polls; loadPriductsStatus moves from
 * notStart to loading and ends at loadSuccess or loadFailed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Purchase data.
/// </summary>
public class RechargeData
{
	public int id;
	public CurrencyType type;
	public float rmb;
	public int coins;
	public int orgcount;
	public string desc;
	public int bonus;

	public string coinPath;
	public string productid;
	public string price;
	/// <summary>
	/// Stays -1 for a plain currency pack; a value of zero or more sends the entry to the gift
	/// list.
	/// </summary>
	public int giftId = -1;
}

public class StrengthData
{
	public int id;
	public float price;
	public int count;
	public int orgcount;
	public string desc;
	public int bonus;
	public string coinPath;
}


public class RechargeDataManager
{
	static List<RechargeData> rechargeDataList;

	static List<RechargeData> goldDataList;
	static List<RechargeData> diamondDataList;
	static List<RechargeData> giftDataList;

	static List<StrengthData> strengthDataList;
	public static JSONNode m_pruducts;
	public static LoadProductsStatus loadPriductsStatus;

	public static void InitRechargeDataList (MonoBehaviour whoDoTt)
	{
		rechargeDataList = JsonUtil.ParseRechargeDatas ();
		loadPriductsStatus = LoadProductsStatus.notStart;

		int i = 0;
		int count = rechargeDataList.Count;
		diamondDataList = new List<RechargeData> ();
		goldDataList = new List<RechargeData> ();
		giftDataList = new List<RechargeData>();

		for (; i < count; i ++ ) 
		{
			RechargeData data = rechargeDataList[i];
			// Entries of any type other than diamond go to the gold list.
			if (data.giftId < 0) {
				if (data.type == CurrencyType.diamond) 
				{
					diamondDataList.Add(data);
				} else 
				{
					goldDataList.Add(data);
				}
			} else {
				giftDataList.Add(data);
			}
		}
		strengthDataList = JsonUtil.ParseStrengthDatas();
		loadPriductsStatus = LoadProductsStatus.loading;
		whoDoTt.StartCoroutine (LoadProducts (3.0f,whoDoTt));
	}

	public static bool IsLoadProductsSuc ()
	{
		// Success needs both the status and a non-empty product set.
		if (loadPriductsStatus == LoadProductsStatus.loadSuccess && m_pruducts != null && m_pruducts.Count>0) {
			return true;
		} 
		return false;
	}

	public static IEnumerator LoadProducts (float maxWaitTime, MonoBehaviour whoDoTt) 
	{
		float delay = 0;
		float interval = 0.5f;
		m_pruducts = null;
		// m_pruducts is cleared before the request, so only a fresh response ends the wait.
		GameSDKManager.s_instance.RequestProducts (whoDoTt, 1, -1, 0);
		// Polls every 0.5 seconds; with maxWaitTime 3, the check runs at 0, 0.5 and on up to 2.5
		// seconds, and the loop ends after the last wait.
		while (delay < maxWaitTime)
		{
			if (m_pruducts != null && m_pruducts.Count>0)
			{
				int length = GetRechargeDataList ().Count;
				for (int i=0;i<length;i++) 
				{
					RechargeData data = GetRechargeData (i);
					// Prices are looked up by product id and the JSON string's double quotes are
					// removed; loop index i is a position in rechargeDataList.
					string price = m_pruducts[data.productid]["price"].ToString().Replace("\"",string.Empty);
					SetPayDataLocalPrice (i,price);
				}
				loadPriductsStatus = LoadProductsStatus.loadSuccess;
				break;
			}
			delay += interval;
			yield return new WaitForSeconds (interval);
		}

		// Only a run that never saw products turns loading into loadFailed.
		if (loadPriductsStatus == LoadProductsStatus.loading) {
			loadPriductsStatus = LoadProductsStatus.loadFailed;
		}
	}

	public static StrengthData GetStrengthData (int index) 
	{
		if (index < 0 || index >= strengthDataList.Count)
		{
			// Unlike the gold, diamond and gift getters, an out-of-range index here also logs an
			// error; all of them return null.
			Debug.LogError ("GetStrengthData failed, index=" + index);
			return null;
		}
		return strengthDataList [index];
	}

	public static int GetStrengthDataCount ()
	{
		return strengthDataList.Count;
	}

	//可以充值的东西
	public static RechargeData GetRechargeData (CurrencyType type,int index) 
	{
		// Every type other than gold reads the diamond list.
		if (type == CurrencyType.gold) 
		{
			return GetGoldData (index);
		} 
		else 
		{
			return GetDiamondData(index);
		}
	}

	public static RechargeData GetRechargeData (int index) 
	{
		return rechargeDataList [index];
	}

	public static List<RechargeData> GetRechargeDataList() 
	{
		return rechargeDataList;
	}

	public static RechargeData GetGoldData (int index)
	{
		if (index < 0 || index >= goldDataList.Count)
		{
			return null;
		}
		return goldDataList [index];
	}

	public static int GetGoldDatasCount ()
	{
		return goldDataList.Count;
	}

	public static void SetGoldDataLocalPrice (int index,string price) 
	{
		if (index >= 0 && index < goldDataList.Count) {
			goldDataList [index].price = price;
		}
	}

	public static void SetPayDataLocalPrice (int index,string price) 
	{
		if (index >= 0 && index < rechargeDataList.Count) {
			rechargeDataList [index].price = price;
		}
	}

	//充值钻石
	public static RechargeData GetDiamondData (int index)
	{
		if (index < 0 || index >= diamondDataList.Count)
		{
			return null;
		}
		return diamondDataList [index];
	}

	public static int GetDiamondDatasCount ()
	{
		return diamondDataList.Count;
	}

	public static void SetDiamondDataLocalPrice (int index,string price) 
	{
		if (index >= 0 && index < diamondDataList.Count) {
			diamondDataList [index].price = price;
		}
	}

	public static void ProductsCallback(string products)
	{
        // Replaces any earlier product set; LoadProducts picks it up on its next poll.
        m_pruducts = JSON.Parse(products);
	}

	//充值礼包
	public static RechargeData GetGiftData (int index) 
	{
		if (index < 0 || index >= giftDataList.Count)
		{
			return null;
		}
		return giftDataList [index];
	}

	public static int GetGiftDatasCount () 
	{
		return giftDataList.Count;
	}
}
