using UnityEngine;
using DG.Tweening;

// Looks up nothing: the items are selectUi.imgContent's children, itemWidth apart from left to right.
/// <summary>
/// The level carousel of the select screens: one item is centred (index, 1-based like the levels). Once scrolling
/// has started a horizontal drag moves the items and, on release, snaps to the nearest one. The screen scales the
/// items through ClassicSleceUI.SetItemChange.
/// </summary>
public class SliderControl : MonoBehaviour
{
	public ClassicSleceUI selectUi;
	public float itemWidth = 400f;
	public int index = 1;

	int count;
	float startX;
	bool isScrollStart;
	bool isDragging;
	float lastMouseX;
	float dragDistance;

	Transform Content
	{
		get { return selectUi.imgContent.transform; }
	}

	/// <summary>
	/// start is the content's x with the first item centred.
	/// </summary>
	public void InitData(int itemCount, float start)
	{
		count = itemCount;
		startX = start;
		isScrollStart = false;
	}

	public void SetScrollStart()
	{
		isScrollStart = true;
	}

	public void ScrollToItem(int toIndex, bool animate)
	{
		index = Mathf.Clamp(toIndex, 1, count);
		float x = startX - (index - 1) * itemWidth;
		DOTween.Kill(Content);
		if (animate)
		{
			Content.DOLocalMoveX(x, 0.3f).SetEase(Ease.OutQuad).OnUpdate(RefreshItems).OnComplete(ArriveItem);
		}
		else
		{
			SetContentX(x);
			ArriveItem();
		}
	}

	void Update()
	{
		if (!isScrollStart || count == 0)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			isDragging = true;
			dragDistance = 0f;
			lastMouseX = Input.mousePosition.x;
		}
		else if (isDragging && Input.GetMouseButton(0))
		{
			float dx = (Input.mousePosition.x - lastMouseX) / GameDataManager.screenScale.x;
			lastMouseX = Input.mousePosition.x;
			if (dx != 0f)
			{
				DOTween.Kill(Content);
				dragDistance += Mathf.Abs(dx);
				SetContentX(Mathf.Clamp(Content.localPosition.x + dx, startX - (count - 1) * itemWidth, startX));
				RefreshItems();
			}
		}
		else if (isDragging)
		{
			isDragging = false;
			// A tap (on an item's buttons) is not a drag.
			if (dragDistance < 10f)
			{
				return;
			}
			int toIndex = Mathf.RoundToInt((startX - Content.localPosition.x) / itemWidth) + 1;
			if (toIndex != index)
			{
				MusicManager.PlaySoundWithEvent(SoundEvent.sliderItem);
			}
			ScrollToItem(toIndex, true);
		}
	}

	void SetContentX(float x)
	{
		Vector3 pos = Content.localPosition;
		pos.x = x;
		Content.localPosition = pos;
	}

	// Scale 1 for an item at the centre, down to 0 one item away.
	void RefreshItems()
	{
		for (int i = 1; i <= count; i++)
		{
			float dist = Mathf.Abs(Content.localPosition.x - (startX - (i - 1) * itemWidth)) / itemWidth;
			selectUi.SetItemChange(i, Mathf.Clamp01(1f - dist));
		}
	}

	void ArriveItem()
	{
		RefreshItems();
		selectUi.SetItemChange(index, 1f, true);
	}
}
