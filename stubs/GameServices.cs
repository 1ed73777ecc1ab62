// Stand-in for the phone's ad, billing, sign-in and leaderboard services, which are not rebuilt here.
// Each request is answered on the next frame through GameSDKManager's OnMessage* entry points, with the
// answer of a device without these services: no video, purchase not paid, no product list, not signed
// in, no opponent found. Only a test may set the switches below to have it answer otherwise; no game
// code sets them.
using System;
using System.Collections;
using UnityEngine;

public static class GameServices
{
	public static bool videoAvailable = false;
	public static bool billingPays = false;
	// product list JSON the store returns, null: the store does not answer
	public static string productsJson = null;
	// the player's own leaderboard reply once signed in, null: sign-in fails
	public static string signedInSelfJson = null;
	// reply to an opponent search, null: no player found
	public static string opponentJson = null;

	static void Answer(Action reply)
	{
		GameSDKManager.s_instance.StartCoroutine(NextFrame(reply));
	}

	static IEnumerator NextFrame(Action reply)
	{
		yield return null;
		reply();
	}

	// a request that needs no answer (banners, interstitials, score uploads, leaderboard UI, sign-out)
	public static void Post(string request)
	{
		Debug.Log("services: " + request);
	}

	public static bool IsVideoReady()
	{
		return videoAvailable;
	}

	public static void ShowVideo()
	{
		Answer(() => GameSDKManager.s_instance.OnMessageVideoReward(videoAvailable ? "1" : "0"));
	}

	public static void Buy(string productId)
	{
		Post("buy " + productId);
		Answer(() => GameSDKManager.s_instance.OnMessageBilling(billingPays ? "1" : "0"));
	}

	public static void LoadProducts()
	{
		if (productsJson != null)
		{
			Answer(() => GameSDKManager.s_instance.OnMessageProducts(productsJson));
		}
	}

	public static void GoogleSignIn()
	{
		Answer(() => GameSDKManager.s_instance.OnMessageGoogleLogin(signedInSelfJson != null ? "true" : "fail"));
	}

	public static void LoadSelfScore()
	{
		Answer(() => GameSDKManager.s_instance.OnMessageLoadSelfGGPLB(signedInSelfJson ?? "none"));
	}

	public static void FindOpponent(int opponentType)
	{
		Answer(() => GameSDKManager.s_instance.OnMessageLoadGGPOnePlayer(opponentJson ?? "none"));
	}
}
