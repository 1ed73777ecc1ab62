/*
 * Implements a level-select screen. It builds one card per classic level under imgContent, links
 * each card's ClassicSoloItem back to this screen, and scrolls sliderControl to the last played
 * level. Cards flip between a map face and a rules face, while isRulling and isClickingShow keep
 * flips from overlapping. Online player counts refresh through a coroutine that reschedules itself
 * every 5 s. Clicking a card first stores the level. It then opens the coin shop if gold is below
 * the fee, shows a strength prompt if the best bow falls short, or opens the match screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
public class ClassicSleceUI : MonoBehaviour 
{
	public Image imgContent;
	public SliderControl sliderControl;
	/// <summary>
	/// True while the centred card shows its rules face; ClickItemBtn and ShowRule read it.
	/// </summary>
	protected bool isRulling;
	/// <summary>
	/// True during the 0.3 s flip; item, rules and back clicks are ignored while it is set.
	/// </summary>
	protected bool isClickingShow;
	public TopUiManager topUiManager;
	public Image palMask;
	public BuyEquipPush buyEquipPush;
	public Button btnRankings;
	/// <summary>
	/// Created once in StartProc and cleared on each re-enable before LoadItems adds the new cards'
	/// particles.
	/// </summary>
	protected List<GameObject> particleList;
	protected bool isInit;
	void OnEnable()
	{
		if(!isInit)
		{
			StartProc();
			isInit = true;	
		}
		else
		{
			OnEnableProc();
		}
	}

	void OnDisable()
	{
	   UIBaseManager.OnDisableProc();
	}

	protected void OnEnableProc()
	{
		UIBaseManager.UiInit(palMask);
		isRulling = false;
		isClickingShow = false;
		StartCoroutine(ScroolToItemDelay(0f));
		// Must run before LoadItems, because LoadItem appends to this list and the old particles
		// are destroyed along with their cards.
		particleList.Clear();
		LoadItems();
		UIBaseManager.SetParticles(particleList);
		UIBaseManager.ShowParticles(false,-1);
		StartCoroutine(DoScrollDelay(0.1f));
		// Passing true fills in the counts on the first check even when CDManager reports no
		// refresh is due.
		StartCoroutine(CheckRefreshOnlilne(0.1f,true));
		StartCoroutine(CheckPushDelay(0.5f));
	}

	private IEnumerator CheckPushDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		buyEquipPush.CheckPush();
	}

	protected void StartProc()
	{
		UIBaseManager.UiInit(palMask);
		isRulling = false;
		isClickingShow = false;
		particleList = new List<GameObject>();
		LoadItems();
		UIBaseManager.SetParticles(particleList);
		UIBaseManager.ShowParticles(false,-1);
		// The slider is sized once, to the number of cards just created.
		sliderControl.InitData(imgContent.transform.childCount,0f);
		StartCoroutine(ScroolToItemDelay(0f));
		StartCoroutine(DoScrollDelay(0.1f));
		StartCoroutine(CheckRefreshOnlilne(0.1f,true));
		StartCoroutine(CheckPushDelay(0.5f));
		
	}

	/// <summary>
	/// Levels are 1-based, so a stored last level of 0 scrolls to the first card.
	/// </summary>
	protected virtual IEnumerator ScroolToItemDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		int toIndex = ClassicDataManager.lastGameLev;
		if(toIndex == 0 )
		{
			toIndex = 1;
		}
		sliderControl.ScrollToItem(toIndex,true);
	}

	private IEnumerator DoScrollDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		sliderControl.SetScrollStart();
	}

	protected virtual void LoadItems()
	{
		if(imgContent.transform.childCount > 0)
		{
			for(int i = 0;i< imgContent.transform.childCount;i++)
			{
				// Destroy is deferred to the end of the frame, so childCount stays fixed and the
				// index loop reaches every old card.
				Destroy(imgContent.transform.GetChild(i).gameObject);
			}
		}
		List<ClassicSoloData> soloList = ClassicDataManager.GetClassicSoloDatas();
		for(int i = 0; i < soloList.Count;i++)
		{
			LoadItem(i + 1);
		}
	}

	/// <summary>
	/// Builds the card for 1-based level index. The award shown is twice the fee (a fee of 500
	/// shows 1000). The map sprite comes from the level's mapPath, and the particle prefab name
	/// ends in the level number, e.g. guangxiao3 for level 3. The rules face starts hidden.
	/// </summary>
	protected virtual void LoadItem(int index)
	{
		ClassicSoloData data = ClassicDataManager.GetClassicData(index);
		GameObject itemGo = ResourceManager.CreateGameObjFullPath("prefeb/UI/ClassicItem");
		itemGo.transform.SetParent(imgContent.transform,false);
		itemGo.GetComponent<ClassicSoloItem>().SetSelectUi(this);

		Text txtFee = itemGo.transform.Find("txtFee").GetComponent<Text>();
		txtFee.text = data.fee.ToString ();

		GameObject palMap = itemGo.transform.Find("palMap").gameObject;
		Text txtAward = palMap.transform.Find("txtAward").GetComponent<Text>();
		txtAward.text = (data.fee*2).ToString ();

		string path = "ArcherySprite/classicselect/";
		Image imgMapBG = palMap.transform.Find("imgMapBG").GetComponent<Image>();
		path += data.mapPath;
		imgMapBG.overrideSprite = Resources.Load(path,typeof(Sprite)) as Sprite;

		GameObject palRule = itemGo.transform.Find("palRule").gameObject;
		Text txtRules = palRule.transform.Find("Text").GetComponent<Text>();
		txtRules.text = "The player who gets 2 set points first wins the game";
		Text txtFeeDesc = palRule.transform.Find("txtFeeDesc").GetComponent<Text>();
		txtFeeDesc.text = "no rental fee";
		palRule.SetActive(false);

		string pPath = "prefeb/Particles/multimode/tx_dzcj_guangxiao" + index;
		GameObject partiGo = ResourceManager.CreateGameObjFullPath(pPath);
		partiGo.transform.SetParent(palMap.transform,false);
		partiGo.transform.localPosition = data.partiOffset;
		particleList.Add(partiGo);
	}

	private void DoCheckRefreshOnline()
	{
		if(CDManager.CheckRefreshOnlineCount())
		{
			for(int i = 0;i< imgContent.transform.childCount;i++)
			{
				GameObject itemGo = imgContent.transform.GetChild(i).gameObject;
				Text txtPlayerCount = itemGo.transform.Find("txtPlayerCount").GetComponent<Text>();
				txtPlayerCount.text = CDManager.GetOnlineCount(GameDataManager.gameMode,i).ToString();
			}
		}
		else
		{
			for(int i = 0;i< imgContent.transform.childCount;i++)
			{
				GameObject itemGo = imgContent.transform.GetChild(i).gameObject;
				Text txtPlayerCount = itemGo.transform.Find("txtPlayerCount").GetComponent<Text>();
				txtPlayerCount.text = CDManager.GetOnlineCount(GameDataManager.gameMode,i).ToString();
			}
		}

		StartCoroutine(CheckRefreshOnlilne(5f));
	}

	/// <summary>
	/// Updates each card's online count when CDManager reports a refresh is due, or unconditionally
	/// when forced. It then reschedules itself unforced every 5 s. Each card's child index
	/// (0-based) is passed as the level slot.
	/// </summary>
	private IEnumerator CheckRefreshOnlilne(float delay,bool isForce = false)
	{
		yield return new WaitForSeconds(delay);

		if(CDManager.CheckRefreshOnlineCount())
		{
			for(int i = 0;i< imgContent.transform.childCount;i++)
			{
				GameObject itemGo = imgContent.transform.GetChild(i).gameObject;
				Text txtPlayerCount = itemGo.transform.Find("txtPlayerCount").GetComponent<Text>();
				txtPlayerCount.text = CDManager.GetOnlineCount(GameDataManager.gameMode,i).ToString();
			}
		}
		else
		{
			if(isForce)
			{
				for(int i = 0;i< imgContent.transform.childCount;i++)
				{
					GameObject itemGo = imgContent.transform.GetChild(i).gameObject;
					Text txtPlayerCount = itemGo.transform.Find("txtPlayerCount").GetComponent<Text>();
					txtPlayerCount.text = CDManager.GetOnlineCount(GameDataManager.gameMode,i).ToString();
				}
			}
		}

		StartCoroutine(CheckRefreshOnlilne(5f));
	}

	/// <summary>
	/// index is 1-based, matching sliderControl.index.
	/// </summary>
	public GameObject GetItem(int index)
	{
		return imgContent.transform.GetChild(index - 1).gameObject;
	}

	/// <summary>
	/// scale 0–1 maps to 0.8–1.0, so 0.5 gives 0.9. Indices below 1 are ignored. When the card
	/// arrives, it is reset to its unrotated map face.
	/// </summary>
	public void SetItemChange(int index,float scale,bool isArrive = false)
	{
		if(index <= 0)
		{
			return;
		}
		float itemScale = ( 0.8f + 0.2f* scale);
		GameObject itemGo = imgContent.transform.GetChild(index - 1).gameObject;
		itemGo.transform.localScale = new Vector3(itemScale,itemScale,itemScale);
		if(isArrive)
		{
			itemGo.transform.Find("palRule").gameObject.SetActive(false);
			itemGo.transform.Find("palMap").gameObject.SetActive(true);
			itemGo.transform.eulerAngles = new Vector3(0,0,0);
		}
	}

	void Update() 
	{
		UpdateProc();
	}

	protected virtual void UpdateProc()
	{
		if(Input.GetKeyDown(KeyCode.Escape)) 
		{            
			UIBaseManager.EspaseProc();
		}		
	}

	/// <summary>
	/// While the rules face is up, a click flips the card back. Otherwise the level is stored as
	/// the current and last level before the gold and strength checks.
	/// </summary>
	public virtual void ClickItemBtn()
	{
		if(isClickingShow)
		{
			return;
		}
		if(isRulling)
		{
			ClickBackBtn();
		}
		else
		{
			int curLev = sliderControl.index;
			ClassicDataManager.curLevel = curLev;
			ClassicDataManager.SetLastGameLev();
			if(GameDataManager.gold < ClassicDataManager.GetCurClassicData().fee)
			{
				topUiManager.ClickCoinShop();
			}
			else if(IsPlayerMeetTheLevRequest(curLev))
			{
				MatchGame();
			}
		}
	}

	public virtual void MatchGame()
	{
		ClassicDataManager.GeneneralPlayOrder();
		UIBaseManager.PushAndGotoCvs("cvsClassicMatch",true,false);
	}

	/// <summary>
	/// Levels 1 and 2 have no requirement. Power is round((1 + strength) * 100). For example, a
	/// best bow with 0.25 gives 125, and a threshold item with 0.3 needs 130 - 1 = 129, so 125
	/// fails and the prompt appears.
	/// </summary>
	protected virtual bool IsPlayerMeetTheLevRequest(int lev)
	{
		if(lev <= 2 )
		{
			return true;
		}
		ClassicSoloData data = ClassicDataManager.GetClassicData(lev);
		EquipData bowData = EquipDataManager.GetBestOwnedEquip(EquipType.bow);
		float bowProp = EquipDataManager.GetEquipPropData(bowData,PropType.strength);
		int curPower = Mathf.RoundToInt((1 + bowProp)*100);
		EquipData itemData = EquipDataManager.GetEquipData(data.threshold);
		float itemProp = EquipDataManager.GetEquipPropData(itemData,PropType.strength);
		int itemPower = Mathf.RoundToInt((1 + itemProp)* 100) - 1;
		if(curPower >= itemPower)
		{
			return true;
		}
		ShowPropLimited(curPower,itemPower,data.threshold);
		return false;
	}

	protected void ShowPropLimited(int curPropValue,int requiredPropValue,int threshold)
	{
		GameObject borderGo = UIBaseManager.PushNewBorder("palPropLimited",transform.parent,BorderShowMode.scaleUp);
		PromptPropLimited prompt = borderGo.transform.GetComponent<PromptPropLimited>();
		prompt.SetSelectUi(this, threshold);
		prompt.SetPromptContent(curPropValue,requiredPropValue);
	}

	

	/// <summary>
	/// isRulling is set before the delay so that ShowRule swaps to the rules face. The card spins
	/// -270° in y over 0.3 s, then ShowRule zeroes its rotation.
	/// </summary>
	public void ClickRulesBtn()
	{
		if(isClickingShow)
		{
			return;
		}
		MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyOut,-1);
		int index = sliderControl.index;

		GameObject itemGo = imgContent.transform.GetChild(index - 1).gameObject;
		isRulling = true;
		isClickingShow = true;
		UIBaseManager.MakeobjRotate(itemGo,new Vector3(0,-270,0),0.3f);
		StartCoroutine(ShowRule(0.3f,index));
	}

	/// <summary>
	/// Mirrors ClickRulesBtn with a +270° spin; ShowRule then restores the map face.
	/// </summary>
	public void ClickBackBtn()
	{
		if(isClickingShow)
		{
			return;
		}
		MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyOut,-1);
		int index = sliderControl.index;

		GameObject itemGo = imgContent.transform.GetChild(index  - 1).gameObject;
		isRulling = false;
		isClickingShow = true;
		UIBaseManager.MakeobjRotate(itemGo,new Vector3(0,270,0),0.3f);
		StartCoroutine(ShowRule(0.3f,index));
	}

	/// <summary>
	/// After the flip time, unlocks clicks, squares the card's rotation and shows the face chosen
	/// by isRulling.
	/// </summary>
	protected IEnumerator ShowRule(float delay,int index)
	{
		yield return new WaitForSeconds(delay);
		isClickingShow = false;

		// The card that was turned, even if the slider moved during the delay.
		GameObject item = imgContent.transform.GetChild(index - 1).gameObject;
		item.transform.eulerAngles = new Vector3(0,0,0);
		if(isRulling)
		{
			item.transform.Find("palMap").gameObject.SetActive(false);
			item.transform.Find("palRule").gameObject.SetActive(true);
		}
		else
		{
			item.transform.Find("palMap").gameObject.SetActive(true);
			item.transform.Find("palRule").gameObject.SetActive(false);
		}
	}

	public virtual void ClickRankings()
	{
		GameSDKManager.s_instance.ShowGoogleLB(0);
	}

	/// <summary>
	/// Scales the rankings button on press; ClickRankingsCancle reverses it on release.
	/// </summary>
	public virtual void ClickRankingsBegan()
	{
		UIBaseManager.MakeBtnScale(btnRankings,true);
	}

	public virtual void ClickRankingsCancle()
	{
		UIBaseManager.MakeBtnScale(btnRankings,false);
	}

}
