/*
 * Loads the frame lists of two UI sprite animations from Resources and keeps a static batch of
 * SpriteAnimation components that are played or stopped together; entries stay in the batch until
 * ResetBatch clears it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Frame lists of the UI's sprite animations, loaded once, and a batch of animations (the mission
/// list's) played and stopped together.
/// </summary>
public static class SpriteFrameManager
{
	public static List<Sprite> advSpriteFrame = new List<Sprite>();
	public static List<Sprite> missionTargetFrame = new List<Sprite>();
	static List<SpriteAnimation> batch = new List<SpriteAnimation>();
	const int frameCount = 8;

	public static void PreLoadSpriteFrames()
	{
		advSpriteFrame = LoadFrames("ArcherySprite/frames/adv_");
		missionTargetFrame = LoadFrames("ArcherySprite/frames/missionTarget_");
	}

	static List<Sprite> LoadFrames(string prefix)
	{
		List<Sprite> frames = new List<Sprite>();
		// Tries prefix1 to prefix8 and skips any missing sprite, so a list can be shorter or
		// empty.
		for (int i = 1; i <= frameCount; i++)
		{
			Sprite sprite = Resources.Load(prefix + i, typeof(Sprite)) as Sprite;
			if (sprite != null)
				frames.Add(sprite);
		}
		return frames;
	}

	public static void BatchAdd(SpriteAnimation anim)
	{
		batch.Add(anim);
	}

	public static void BatchPlay()
	{
		foreach (SpriteAnimation anim in batch)
		{
			// A destroyed component compares equal to null in Unity, so entries from a closed
			// screen are skipped.
			if (anim != null)
				anim.play();
		}
	}

	public static void BatchStop()
	{
		foreach (SpriteAnimation anim in batch)
		{
			if (anim != null)
				anim.stop();
		}
	}

	public static void ResetBatch()
	{
		batch.Clear();
	}
}
