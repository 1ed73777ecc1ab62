using UnityEngine;
using System.Collections;

/// <summary>
/// Music and sound effects, played through AudioSources on a "MusicManager" object that survives scene
/// loads. The two switches are kept in PlayerPrefs; nothing plays while a switch is off.
/// </summary>
public static class MusicManager
{
	public static bool isSoundEnable = true;
	public static bool isMusicEnable = true;

	// music index 0: menus, 1: games
	static string[] musicPaths = { "sound/music/menu", "sound/music/game" };
	static int curMusicIndex = -1;
	static GameObject audioObj;
	static AudioSource musicSource;
	static AudioSource soundSource;

	public static void InitSoundInfo()
	{
		isSoundEnable = PlayerPrefs.GetInt("soundEnable", 1) == 1;
		isMusicEnable = PlayerPrefs.GetInt("musicEnable", 1) == 1;
	}

	public static void ChangeSoundEnable()
	{
		isSoundEnable = !isSoundEnable;
		PlayerPrefs.SetInt("soundEnable", isSoundEnable ? 1 : 0);
		PlayerPrefs.Save();
		if (!isSoundEnable)
		{
			StopSound();
		}
	}

	public static void ChangeMusicEnable()
	{
		isMusicEnable = !isMusicEnable;
		PlayerPrefs.SetInt("musicEnable", isMusicEnable ? 1 : 0);
		PlayerPrefs.Save();
		if (!isMusicEnable)
		{
			StopMusic();
		}
		else if (curMusicIndex >= 0)
		{
			PlayMusic(curMusicIndex);
		}
	}

	static void CheckAudioObj()
	{
		if (audioObj != null)
		{
			return;
		}
		audioObj = new GameObject("MusicManager");
		Object.DontDestroyOnLoad(audioObj);
		musicSource = audioObj.AddComponent<AudioSource>();
		musicSource.loop = true;
		soundSource = audioObj.AddComponent<AudioSource>();
	}

	public static void PlayMusic(int index)
	{
		curMusicIndex = index;
		if (!isMusicEnable || index < 0 || index >= musicPaths.Length)
		{
			return;
		}
		CheckAudioObj();
		musicSource.clip = Resources.Load(musicPaths[index], typeof(AudioClip)) as AudioClip;
		musicSource.Play();
	}

	public static void StopMusic()
	{
		if (audioObj != null)
		{
			musicSource.Stop();
		}
	}

	/// <summary>
	/// Plays a clip from Resources on the sound source, replacing the sound playing there (StopSound stops
	/// it, e.g. the bow draw).
	/// </summary>
	public static void PlaySound(string path)
	{
		if (!isSoundEnable)
		{
			return;
		}
		CheckAudioObj();
		soundSource.clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
		soundSource.Play();
	}

	public static void StopSound()
	{
		if (audioObj != null)
		{
			soundSource.Stop();
		}
	}

	/// <summary>
	/// Each event has its clip at "sound/" + the event's name, mixed over the sounds playing (every
	/// caller passes channel -1).
	/// </summary>
	public static void PlaySoundWithEvent(SoundEvent e, int channel = -1)
	{
		if (!isSoundEnable)
		{
			return;
		}
		CheckAudioObj();
		soundSource.PlayOneShot(Resources.Load("sound/" + e.ToString(), typeof(AudioClip)) as AudioClip);
	}

	public static IEnumerator PlaySoundWithEvent(float delay, SoundEvent e, int channel)
	{
		yield return new WaitForSeconds(delay);
		PlaySoundWithEvent(e, channel);
	}
}
