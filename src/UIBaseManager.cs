using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

// Looks up: canvases = UiCvsManager's children by name (cvsMainMenu is the first); borders by name (the caller's
// own object, else under the current canvas, else under any root); prefabs prefeb/UI/<name> (borders, txtPoints,
// imgFlagProm, btmTicket, txtBuyFail, btmAward {imgAward, txtAward}).
/// <summary>
/// Menu UI framework: the stack of canvas names (kept across scenes), the borders (pop-ups) shown over the
/// current canvas, the input bans of the top and bottom bars, the current screen's mask and particles, and the
/// tween helpers the screens share.
/// </summary>
public static class UIBaseManager
{
	public const string menuSceneName = "MainMenu";
	const string mainMenuCvs = "cvsMainMenu";

	public static bool isTopBan = false;
	public static bool isBottomBan = false;

	static List<string> uiStack = new List<string>();
	static UiCvsManager cvsManager;
	static bool needStartCallBack;

	static List<BorderInfo> borderInfos = new List<BorderInfo>();
	static List<GameObject> borderObjs = new List<GameObject>();

	static Image curMask;
	static List<GameObject> particles = new List<GameObject>();

	//------------ canvas stack
	/// <summary>
	/// Called by the menu scene's UiCvsManager, which then shows GetTopUiName(). A new scene starts without borders.
	/// </summary>
	public static void SetCvsManager(UiCvsManager mgr)
	{
		cvsManager = mgr;
		if (uiStack.Count == 0)
		{
			uiStack.Add(mainMenuCvs);
		}
		borderInfos.Clear();
		borderObjs.Clear();
	}

	public static string GetTopUiName()
	{
		return uiStack.Count > 0 ? uiStack[uiStack.Count - 1] : string.Empty;
	}

	// A game preloads the select canvas it was started from, which is already on top: it is not pushed twice.
	static void PushName(string cvsName)
	{
		if (GetTopUiName() != cvsName)
		{
			uiStack.Add(cvsName);
		}
	}

	public static void PushAndGotoCvs(string cvsName, bool isPlaySound, bool isNeedStartCallBack = false)
	{
		PushName(cvsName);
		needStartCallBack = isNeedStartCallBack;
		if (isPlaySound)
		{
			MusicManager.PlaySoundWithEvent(SoundEvent.goNextSence);
		}
		ShowTopCvs();
	}

	/// <summary>
	/// Pushes without showing: the next scene load (or GotoUi) shows the top.
	/// </summary>
	public static void PushUiName(string cvsName, bool isNeedStartCallBack)
	{
		PushName(cvsName);
		needStartCallBack = isNeedStartCallBack;
	}

	public static void RemoveCurUI()
	{
		if (uiStack.Count > 0)
		{
			uiStack.RemoveAt(uiStack.Count - 1);
		}
	}

	/// <summary>
	/// Leaves the current canvas for the one under it; the first canvas (main menu) stays.
	/// </summary>
	public static void BackAndHideCvs(bool isNeedStartCallBack)
	{
		if (uiStack.Count <= 1)
		{
			return;
		}
		RemoveCurUI();
		needStartCallBack = isNeedStartCallBack;
		MusicManager.PlaySoundWithEvent(SoundEvent.back);
		ShowTopCvs();
	}

	// UiCvsManager hides the shown canvas; an unknown name leaves it shown.
	static void ShowTopCvs()
	{
		if (cvsManager != null)
		{
			cvsManager.GotoUi(GetTopUiName());
		}
	}

	/// <summary>
	/// Pushes the canvas to show and starts loading the menu scene; the caller holds activation back.
	/// </summary>
	public static AsyncOperation PushCvsAndLoadSenceAsync(string cvsName, bool isPlaySound, bool isNeedStartCallBack = false)
	{
		PushName(cvsName);
		needStartCallBack = isNeedStartCallBack;
		if (isPlaySound)
		{
			MusicManager.PlaySoundWithEvent(SoundEvent.goNextSence);
		}
		return SceneManager.LoadSceneAsync(menuSceneName);
	}

	/// <summary>
	/// The back key: closes the top border if any (lifting the bans its opener set), else goes back one canvas.
	/// </summary>
	public static void EspaseProc()
	{
		if (borderInfos.Count > 0)
		{
			if (GetCurBorderInfo().isRemoveWhenExit)
			{
				PopRemoveBorder();
			}
			else
			{
				PopBorder();
			}
			if (borderInfos.Count == 0)
			{
				isTopBan = false;
				isBottomBan = false;
			}
			return;
		}
		BackAndHideCvs(false);
	}

	// Set by the push/back that asked for it; the shown screen runs its start action and ends it.
	public static bool IsNeedStartCallBack()
	{
		return needStartCallBack;
	}

	public static void ExecNeedStartCallBackEnd()
	{
		needStartCallBack = false;
	}

	//------------ screen enable / disable
	/// <summary>
	/// Registers the shown screen's mask, shown behind the borders instantiated over it (null: no mask).
	/// </summary>
	public static void UiInit(Image palMask)
	{
		curMask = palMask;
	}

	public static void OnDisableProc()
	{
		curMask = null;
		particles = new List<GameObject>();
	}

	//------------ borders
	public static void PushBorder(string borderName, BorderShowMode mode, MonoBehaviour caller)
	{
		GameObject border = FindBorder(borderName, caller);
		if (border == null)
		{
			Debug.LogError("UIBaseManager: no border " + borderName);
			return;
		}
		AddBorder(border, borderName, mode, caller, false);
	}

	/// <summary>
	/// Instantiates prefeb/UI/borderName under parent; it is destroyed when it leaves.
	/// </summary>
	public static GameObject PushNewBorder(string borderName, Transform parent, BorderShowMode mode, MonoBehaviour caller = null)
	{
		GameObject border = ResourceManager.CreateUiObj(borderName);
		if (border == null)
		{
			return null;
		}
		border.name = borderName;
		border.transform.SetParent(parent, false);
		AddBorder(border, borderName, mode, caller, true);
		return border;
	}

	public static void PopBorder()
	{
		BorderInfo info;
		GameObject border = PopTop(out info);
		if (border == null)
		{
			return;
		}
		DOTween.Kill(border.transform);
		if (info.showMode == BorderShowMode.flyFromTop)
		{
			SetLocalY(border.transform, info.initPosY);
			MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyOut);
			border.SetActive(false);
		}
		else
		{
			// Scales away and stays active, so what its scripts started on leaving (the double reward's award
			// flights and top-bar refresh) goes on.
			border.transform.DOScale(0f, 0.3f).SetEase(Ease.InBack);
		}
	}

	public static void PopRemoveBorder()
	{
		BorderInfo info;
		GameObject border = PopTop(out info);
		if (border == null)
		{
			return;
		}
		DOTween.Kill(border.transform);
		Object.Destroy(border);
	}

	public static BorderInfo GetCurBorderInfo()
	{
		return borderInfos.Count > 0 ? borderInfos[borderInfos.Count - 1] : null;
	}

	public static int GetBorderCount()
	{
		return borderInfos.Count;
	}

	static void AddBorder(GameObject border, string borderName, BorderShowMode mode, MonoBehaviour caller, bool isRemoveWhenExit)
	{
		Transform t = border.transform;
		BorderInfo info = new BorderInfo();
		info.name = borderName;
		info.self = caller;
		info.showMode = mode;
		info.isRemoveWhenExit = isRemoveWhenExit;
		info.initPosY = t.localPosition.y;
		borderInfos.Add(info);
		borderObjs.Add(border);

		// Screens mask their own named borders; an instantiated one gets the screen's registered mask.
		if (curMask != null && isRemoveWhenExit)
		{
			curMask.gameObject.SetActive(true);
		}
		border.SetActive(true);
		DOTween.Kill(t);
		if (mode == BorderShowMode.flyFromTop)
		{
			// Flies down from above the screen to the middle of the canvas; PopBorder puts it back at initPosY.
			SetLocalY(t, info.initPosY + GameConfig.designResolution.y);
			t.DOLocalMoveY(0f, 0.3f).SetEase(Ease.OutBack);
			MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyIn);
		}
		else
		{
			t.localScale = Vector3.zero;
			t.DOScale(1f, 0.3f).SetEase(Ease.OutBack);
		}
	}

	static GameObject PopTop(out BorderInfo info)
	{
		info = null;
		if (borderInfos.Count == 0)
		{
			return null;
		}
		int last = borderInfos.Count - 1;
		info = borderInfos[last];
		GameObject border = borderObjs[last];
		borderInfos.RemoveAt(last);
		borderObjs.RemoveAt(last);
		if (borderInfos.Count == 0 && curMask != null)
		{
			curMask.gameObject.SetActive(false);
		}
		return border;
	}

	static GameObject FindBorder(string borderName, MonoBehaviour caller)
	{
		if (caller != null && caller.gameObject.name == borderName)
		{
			return caller.gameObject;
		}
		Transform found = null;
		if (cvsManager != null)
		{
			found = FindDeep(cvsManager.transform.Find(GetTopUiName()), borderName);
		}
		if (found == null)
		{
			foreach (Transform t in Object.FindObjectsOfType<Transform>())
			{
				if (t.parent == null)
				{
					found = FindDeep(t, borderName);
					if (found != null)
					{
						break;
					}
				}
			}
		}
		return found != null ? found.gameObject : null;
	}

	// Depth-first search below root, inactive children included.
	static Transform FindDeep(Transform root, string objName)
	{
		if (root == null)
		{
			return null;
		}
		for (int i = 0; i < root.childCount; i++)
		{
			Transform child = root.GetChild(i);
			if (child.name == objName)
			{
				return child;
			}
			Transform deeper = FindDeep(child, objName);
			if (deeper != null)
			{
				return deeper;
			}
		}
		return null;
	}

	static void SetLocalY(Transform t, float y)
	{
		Vector3 pos = t.localPosition;
		pos.y = y;
		t.localPosition = pos;
	}

	//------------ particles of the shown screen
	public static void SetParticles(List<GameObject> particleList)
	{
		particles = particleList;
	}

	/// <summary>
	/// index -1: all of them.
	/// </summary>
	public static void ShowParticles(bool show, int index = -1)
	{
		for (int i = 0; i < particles.Count; i++)
		{
			if (index < 0 || index == i)
			{
				particles[i].SetActive(show);
			}
		}
	}

	public static void HideParticles(bool hide, int index = -1)
	{
		ShowParticles(!hide, index);
	}

	//------------ tween helpers
	public static void MakeBtnScale(Button btn, bool scale)
	{
		btn.transform.DOScale(scale ? 0.9f : 1f, 0.1f);
	}

	public static void FadeIn(GameObject obj, float duration, Ease ease)
	{
		Graphic graphic = obj.GetComponent<Graphic>();
		if (graphic == null)
		{
			return;
		}
		Color color = graphic.color;
		color.a = 0f;
		graphic.color = color;
		graphic.DOFade(1f, duration).SetEase(ease);
	}

	public static void FlyOut(GameObject obj, Vector3 pos, float duration, Ease ease)
	{
		LocalMoveTo(obj, pos, duration, ease);
	}

	public static void LocalMoveTo(GameObject obj, Vector3 endPos, float duration, Ease ease)
	{
		obj.transform.DOLocalMove(endPos, duration).SetEase(ease);
	}

	public static void MakeobjRotate(GameObject obj, Vector3 euler, float duration)
	{
		obj.transform.DOLocalRotate(euler, duration, RotateMode.FastBeyond360).SetEase(Ease.Linear);
	}

	// A stamp: shown twice as big, then scaled down to its size.
	public static void ShowAndScaleDown(GameObject obj, float duration)
	{
		obj.SetActive(true);
		obj.transform.localScale = Vector3.one * 2f;
		obj.transform.DOScale(1f, duration).SetEase(Ease.InQuad);
	}

	public static IEnumerator FlyInItemFromRightDelay(float delay, GameObject obj)
	{
		Vector3 pos = obj.transform.localPosition;
		obj.transform.localPosition = pos + new Vector3(GameConfig.designResolution.x, 0f, 0f);
		yield return new WaitForSeconds(delay);
		obj.transform.DOLocalMove(pos, 0.3f).SetEase(Ease.OutBack);
	}

	public static IEnumerator HideObjDelay(float delay, GameObject obj)
	{
		yield return new WaitForSeconds(delay);
		obj.SetActive(false);
	}

	public static IEnumerator DestroyObjDelay(float delay, GameObject obj)
	{
		yield return new WaitForSeconds(delay);
		Object.Destroy(obj);
	}

	/// <summary>
	/// A copy of src flies to target (drawn with target's parent) and is removed on arrival.
	/// </summary>
	public static void CloneFlyToTargetObj(GameObject src, GameObject target, MonoBehaviour caller, float duration, bool isPlaySound)
	{
		if (target == null)
		{
			return;
		}
		GameObject clone = Object.Instantiate(src);
		clone.transform.SetParent(target.transform.parent, true);
		clone.transform.position = src.transform.position;
		clone.transform.localScale = src.transform.localScale;
		clone.SetActive(true);
		clone.transform.DOMove(target.transform.position, duration).SetEase(Ease.InQuad).OnComplete(() =>
		{
			Object.Destroy(clone);
			if (isPlaySound)
			{
				MusicManager.PlaySoundWithEvent(SoundEvent.collectACoin);
			}
		});
	}

	public static Text TextFadeIn(string prefabName, Transform parent, string text)
	{
		Text txt = CreatePrompt<Text>(prefabName, parent);
		if (!string.IsNullOrEmpty(text))
		{
			txt.text = text;
		}
		FadeIn(txt.gameObject, 0.3f, Ease.Linear);
		return txt;
	}

	public static Text TextMoveUp(string prefabName, Transform parent, float distance, string text, float duration)
	{
		Text txt = CreatePrompt<Text>(prefabName, parent);
		txt.text = text;
		txt.transform.DOLocalMoveY(txt.transform.localPosition.y + distance, duration).SetEase(Ease.OutQuad);
		return txt;
	}

	public static Image ImageArrMoveUp(string prefabName, Transform parent, float distance, bool isFadeOut, Vector3 pos)
	{
		Image img = CreatePrompt<Image>(prefabName, parent);
		img.transform.localPosition = pos;
		img.transform.DOLocalMoveY(pos.y + distance, 0.5f).SetEase(Ease.OutQuad);
		if (isFadeOut)
		{
			img.DOFade(0f, 1f).SetDelay(0.5f);
		}
		return img;
	}

	public static Image AwardPromMoveUp(Transform parent, float distance, AwardType type, int award, Vector3 pos)
	{
		Image btmAward = CreatePrompt<Image>("btmAward", parent);
		btmAward.transform.localPosition = pos;
		return AwardPromMove(btmAward, distance, type, award);
	}

	// As AwardPromMoveUp, from a world position.
	public static Image AwardPromWorldMoveUp(Transform parent, float distance, AwardType type, int award, Vector3 pos)
	{
		Image btmAward = CreatePrompt<Image>("btmAward", parent);
		btmAward.transform.position = pos;
		return AwardPromMove(btmAward, distance, type, award);
	}

	static Image AwardPromMove(Image btmAward, float distance, AwardType type, int award)
	{
		Image imgAward = btmAward.transform.Find("imgAward").GetComponent<Image>();
		SetAwardTypeSprite(type, ref imgAward);
		btmAward.transform.Find("txtAward").GetComponent<Text>().text = "+" + award;
		btmAward.transform.DOLocalMoveY(btmAward.transform.localPosition.y + distance, 0.5f).SetEase(Ease.OutQuad);
		return btmAward;
	}

	public static void PromptViewAdvFailed(GameObject anchor)
	{
		Vector3 pos = anchor.transform.localPosition + new Vector3(0f, 50f, 0f);
		Image img = ImageArrMoveUp("imgFlagProm", anchor.transform.parent, 50f, true, pos);
		Object.Destroy(img.gameObject, 3f);
	}

	// A floating prefab under parent.
	static T CreatePrompt<T>(string prefabName, Transform parent) where T : Component
	{
		GameObject obj = ResourceManager.CreateUiObj(prefabName);
		obj.transform.SetParent(parent, false);
		obj.SetActive(true);
		return obj.GetComponent<T>();
	}

	//------------ sprites, heads, currencies
	public static void SetAwardTypeSprite(AwardType type, ref Image img)
	{
		string path;
		switch (type)
		{
			case AwardType.gold:
				path = "ArcherySprite/public/ne_jb_2";
				break;
			case AwardType.diamond:
				path = "ArcherySprite/public/ne_qb_1";
				break;
			case AwardType.strength:
				path = "ArcherySprite/public/ne_tl_1";
				break;
			default:
				return;
		}
		img.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
	}

	/// <summary>
	/// Empty paths are left as they are. There is no hover on a touch screen, so the highlighted sprite is not used.
	/// </summary>
	public static void ChangeBtnStatus(Button btn, string normalSprite, string highlightedSprite, string pressedSprite)
	{
		Image img = btn.GetComponent<Image>();
		if (!string.IsNullOrEmpty(normalSprite))
		{
			img.sprite = Resources.Load(normalSprite, typeof(Sprite)) as Sprite;
		}
		if (!string.IsNullOrEmpty(pressedSprite))
		{
			img.overrideSprite = Resources.Load(pressedSprite, typeof(Sprite)) as Sprite;
		}
	}

	/// <summary>
	/// Shows the head texture GameSDKManager keeps for index; without one it is downloaded from headUri.
	/// </summary>
	public static void RefreshHeadImage(Image img, TextrueIndex index, string headUri = null, MonoBehaviour caller = null)
	{
		Texture2D tex = index == TextrueIndex.selfHead ? GameSDKManager.s_instance.headTexture : GameSDKManager.s_instance.OpponentTexture;
		if (tex != null)
		{
			img.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		}
		else if (!string.IsNullOrEmpty(headUri))
		{
			DownloadTexture(headUri, index, caller);
		}
	}

	/// <summary>
	/// Downloads the picture at url, on the caller, into the head texture GameSDKManager keeps for index.
	/// </summary>
	public static void DownloadTexture(string url, TextrueIndex index, MonoBehaviour caller)
	{
		caller.StartCoroutine(DownloadTextureProc(url, tex =>
		{
			if (index == TextrueIndex.selfHead)
			{
				GameSDKManager.s_instance.headTexture = tex;
			}
			else
			{
				GameSDKManager.s_instance.OpponentTexture = tex;
			}
		}));
	}

	// onLoaded gets the downloaded texture; after an error nothing changes.
	public static IEnumerator DownloadTextureProc(string url, System.Action<Texture2D> onLoaded)
	{
		WWW www = new WWW(url);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			onLoaded(www.texture);
		}
		else
		{
			Debug.Log("UIBaseManager: no picture from " + url + ": " + www.error);
		}
	}

	public static IEnumerator RefreshCurrcencyDelay(TopUiManager top, float delay, AwardType type)
	{
		yield return new WaitForSeconds(delay);
		top.RereshCurrencyDelay(type);
	}

	/// <summary>
	/// While a trial of type runs, calls caller's TryEquipRefreshCallback every delay seconds, and
	/// TryEquipExpiredCallback once when it ends (callers take the EquipType or nothing).
	/// </summary>
	public static IEnumerator CheckTryTimeExpired(float delay, EquipType type, MonoBehaviour caller)
	{
		while (true)
		{
			yield return new WaitForSeconds(delay);
			if (!CDManager.IsNeedRefreshEquipTryTime(type))
			{
				yield break;
			}
			if (CDManager.IsEquipTryExpire(type))
			{
				caller.SendMessage("TryEquipExpiredCallback", type, SendMessageOptions.DontRequireReceiver);
				yield break;
			}
			caller.SendMessage("TryEquipRefreshCallback", type, SendMessageOptions.DontRequireReceiver);
		}
	}
}
