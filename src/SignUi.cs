using UnityEngine;
using UnityEngine.UI;

// Looks up: txtDay, imgAward, txtAward (children of this border object).
/// <summary>
/// The daily sign-in border: shown while today is not signed, with the day's reward, paid when the player claims it.
/// Like the double-reward border it bans the top and bottom bars while shown.
/// </summary>
public class SignUi : MonoBehaviour
{
	public TopUiManager topUiManager;

	/// <summary>
	/// Shows the border if today is not signed yet; true when it did.
	/// </summary>
	public bool CheckSignin()
	{
		SignInDataManager.CheckSignRefresh();
		if (SignInDataManager.IsTodaySigned())
		{
			return false;
		}
		SignInData data = SignInDataManager.GetTodaySignData();
		transform.Find("txtDay").GetComponent<Text>().text = "DAY " + (SignInDataManager.curSignDay + 1);
		Image imgAward = transform.Find("imgAward").GetComponent<Image>();
		UIBaseManager.SetAwardTypeSprite(data.awtype, ref imgAward);
		transform.Find("txtAward").GetComponent<Text>().text = data.award.ToString();
		UIBaseManager.PushBorder(gameObject.name, BorderShowMode.flyFromTop, this);
		UIBaseManager.isTopBan = true;
		UIBaseManager.isBottomBan = true;
		return true;
	}

	public void ClickBtnSign()
	{
		SignInData data = SignInDataManager.GetTodaySignData();
		if (SignInDataManager.SignToday())
		{
			if (data.awtype == AwardType.gold)
			{
				GameDataManager.ChangeGold(data.award);
			}
			else if (data.awtype == AwardType.diamond)
			{
				GameDataManager.ChangeDiamond(data.award);
			}
			else if (data.awtype == AwardType.strength)
			{
				GameDataManager.ChangeStrenth(data.award);
			}
			MusicManager.PlaySoundWithEvent(SoundEvent.reward);
			topUiManager.RereshCurrencyDelay(data.awtype);
		}
		UIBaseManager.isTopBan = false;
		UIBaseManager.isBottomBan = false;
		UIBaseManager.PopBorder();
	}
}
