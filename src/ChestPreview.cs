using UnityEngine;
using UnityEngine.UI;

// Looks up: award1..n/{imgAward,txtAward}; slots past the chest's awards are hidden.
/// <summary>
/// The chest border of the training select screen: shows what the chest holds.
/// </summary>
public class ChestPreview : MonoBehaviour
{
	public void SetPreview(ChestData chestData)
	{
		for (int i = 1; ; i++)
		{
			Transform slot = transform.Find("award" + i);
			if (slot == null)
			{
				break;
			}
			bool isShow = i <= chestData.award.Count;
			slot.gameObject.SetActive(isShow);
			if (isShow)
			{
				Image imgAward = slot.Find("imgAward").GetComponent<Image>();
				UIBaseManager.SetAwardTypeSprite(chestData.awtype[i - 1], ref imgAward);
				slot.Find("txtAward").GetComponent<Text>().text = chestData.award[i - 1].ToString();
			}
		}
	}
}
