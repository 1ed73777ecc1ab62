using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Frame animation on the Image of its object: shows the frames in turn at fps frames a second,
/// once or looping. The image is hidden while stopped.
/// </summary>
public class SpriteAnimation : MonoBehaviour
{
	List<Sprite> frames = new List<Sprite>();
	bool loop;
	int fps = 15;
	bool isPlaying;
	int curFrame;
	float frameTime;

	public void InitSpriteFrame(List<Sprite> frames, bool loop, int fps, float scale)
	{
		this.frames = frames;
		this.loop = loop;
		this.fps = fps;
		transform.localScale = new Vector3(scale, scale, 1);
		ShowFrame(0);
	}

	void ShowFrame(int index)
	{
		curFrame = index;
		if (frames != null && index < frames.Count)
			GetComponent<Image>().sprite = frames[index];
	}

	public void play()
	{
		isPlaying = true;
		frameTime = 0;
		ShowFrame(0);
		GetComponent<Image>().enabled = true;
	}

	public void stop()
	{
		isPlaying = false;
		GetComponent<Image>().enabled = false;
	}

	void Update()
	{
		if (!isPlaying || frames == null || frames.Count == 0 || fps <= 0)
			return;
		frameTime += Time.deltaTime;
		if (frameTime < 1f / fps)
			return;
		frameTime -= 1f / fps;
		int next = curFrame + 1;
		if (next >= frames.Count)
		{
			if (!loop)
			{
				isPlaying = false;
				return;
			}
			next = 0;
		}
		ShowFrame(next);
	}
}
