using UnityEngine;
using UnityEngine.UI;

// Looks up: imgGiftCount/txtCount, imgDailyCount/txtCount (the marks on the gift and daily buttons); canvas cvsGiftBox.
/// <summary>
/// The bottom bar: opens the gift boxes and the daily tasks and marks how many are waiting to be received.
/// </summary>
public class BottomManager : MonoBehaviour
{
	const string giftBoxCvs = "cvsGiftBox";

	public Image imgGiftCount;
	public Image imgDailyCount;
	public DailyUi dailyUi;

	void OnEnable()
	{
		RefreshGiftData();
		RefreshReceiveData();
	}

	public void RefreshGiftData()
	{
		SetMark(imgGiftCount, GiftDataManager.GetReceiveGiftCount());
	}

	public void RefreshReceiveData()
	{
		SetMark(imgDailyCount, DailyDataManager.GetCanReceiveCount());
	}

	void SetMark(Image mark, int count)
	{
		mark.gameObject.SetActive(count > 0);
		mark.transform.Find("txtCount").GetComponent<Text>().text = count.ToString();
	}

	public void ClickBtnDaily()
	{
		if (UIBaseManager.isBottomBan)
		{
			return;
		}
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
		dailyUi.gameObject.SetActive(true);
		dailyUi.ReLoad();
	}

	public void ClickBtnGift()
	{
		if (UIBaseManager.isBottomBan)
		{
			return;
		}
		UIBaseManager.PushAndGotoCvs(giftBoxCvs, true);
	}
}
