/*
 * Plays background music on this GameObject's AudioSource and one-shot effects at the origin, with
 * clips loaded through GameMain.GameEntry.OtherData and cached by path in a Hashtable. On/off
 * flags and volumes persist in PlayerPrefs. The background and effect setters write flag and
 * volume together, so they stay in step. PlayBacksound remembers the last requested path, so later
 * flag or volume changes can restart that track. Effects are skipped while the effect flag is 0,
 * and a separate source, created on first use and kept across scene loads, plays one clip at a
 * time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GameFramework;
using UnityEngine;

/// <summary>
/// 音频管理者
/// </summary>
public class SoundManager : MonoBehaviour{

    /// <summary>
    /// 背景音乐key
    /// </summary>
    public static string BackSoundKey = "SoundBackSound";
    /// <summary>
    /// 音效key
    /// </summary>
    public static string EffectSoundKey = "SoundEffect";

    /// <summary>
    /// Keys for the saved volumes; Awake reads both with a default of 1.
    /// </summary>
    public static string BackSoundVolumeKey = "BackSoundVolume";
    public static string EffectSoundVolumeKey = "EffectSoundVolume";

    public AudioSource audioResource //是背景音！！！！
    {
        get;
        private set;
    } 
    public AudioSource onlySeAudioResource//插曲
    {
        get;
        private set;
    }

    /// <summary>
    /// autio资源池
    /// key 路径
    /// </summary>
    private Hashtable sounds = new Hashtable();

    private string curClipName;

    /// <summary>
    /// Volume for one-shot effects; PlayerPrefs only stores it, and the Play methods read this
    /// field.
    /// </summary>
    private float effectSoundVolume;
	
	private static SoundManager instance;

	public static SoundManager Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		instance = this;
        // An AudioSource must be on this GameObject, since audioResource is used without null
        // checks from here on.
        audioResource = GetComponent<AudioSource>();

        //当前的背景音音量
        audioResource.volume = PlayerPrefs.GetFloat(BackSoundVolumeKey, 1f);
        effectSoundVolume = PlayerPrefs.GetFloat(EffectSoundVolumeKey, 1f);

    }

    /// <summary>
    /// 添加
    /// </summary>
    /// <param name="key">key</param>
    /// <param name="value">value</param>
    private void Add(string key, AudioClip value)
    {
        // An existing path or a null clip is not added, so failed loads are retried on every
        // request.
        if (sounds[key] != null || value == null)
            return;

        sounds.Add(key, value);
    }

    /// <summary>
    /// 获取
    /// </summary>
    /// <param name="key">key</param>
    /// <returns></returns>
    private AudioClip Get(string key)
    {
        var temp = sounds[key];

        if (temp == null)
            return null;

        return temp as AudioClip;
    }

    /// <summary>
    /// 加载音频资源
    /// </summary>
    /// <param name="path">路径</param>
    /// <returns></returns>
    public AudioClip LoadAudioClip(string path)
    {
        var clip = Get(path);

        if (clip == null)
        {
            // On a cache miss the path is mapped to an asset name, and the loaded object is cast
            // to AudioClip; an object of another type gives null.
            var assetName = GameMain.GameEntry.OtherData.GetAssetFromPath(path);
            clip = GameMain.GameEntry.OtherData[assetName] as AudioClip;

            Add(path, clip);
        }
        return clip;
    }

    /// <summary>
    /// A missing key counts as on, through the default of 1.
    /// </summary>
    public bool CanPlayBackSound()
	{
		return PlayerPrefs.GetInt(BackSoundKey, 1) == 1;
	}

	public void SetCanPlayBackSound(bool flag)
	{
		// Turning music on sets a fixed 0.5 rather than restoring an earlier volume; turning it
		// off sets 0.
		if(flag)
		{
			PlayerPrefs.SetInt(BackSoundKey, 1);
            audioResource.volume = .5f;

            PlayerPrefs.SetFloat(BackSoundVolumeKey, .5f);
        }
		else
		{
			PlayerPrefs.SetInt(BackSoundKey, 0);
            audioResource.volume = 0f;

            PlayerPrefs.SetFloat(BackSoundVolumeKey, 0f);
        }
        // Replays the remembered track with the new flag, which either starts it again or stops it
        // and clears the clip.
        if(curClipName!=null)
        PlayBacksound(curClipName,flag);
    }

    /// <summary>
    /// Writes the same settings as SetCanPlayBackSound but leaves current playback untouched.
    /// </summary>
    public void SetCanPlayBackSoundFlag(bool flag)
    {
		if(flag)
		{
			PlayerPrefs.SetInt(BackSoundKey, 1);
            audioResource.volume = .5f;

            PlayerPrefs.SetFloat(BackSoundVolumeKey, .5f);
        }
		else
		{
			PlayerPrefs.SetInt(BackSoundKey, 0);
            audioResource.volume = 0f;

            PlayerPrefs.SetFloat(BackSoundVolumeKey, 0f);
        }
    }

	public void PlayBacksound(string name,bool canPlay)//播放背景音
	{
        // The path is remembered even when canPlay is false, so a later switch-on restarts this
        // track.
        curClipName = name;

        // The match is the clip name against the asset name of the requested path. Requesting the
        // playing track again, e.g. path "Sound/Bgm1" with clip "Bgm1", neither restarts nor
        // reloads it.
        if (audioResource.clip != null && GameMain.GameEntry.OtherData.GetAssetFromPath(name) == audioResource.clip.name)
        {
			if (!canPlay)
			{
                audioResource.Stop();
                audioResource.clip = null;
                Util.ClearMemory();
            }
            return;
        }

        if (canPlay)
        {
            // A new track always loops and replaces whatever clip was on the music source.
            audioResource.loop = true;
            audioResource.clip = LoadAudioClip(name);
            audioResource.Play();
        }
        else
        {
            audioResource.Stop();
            audioResource.clip = null;
            Util.ClearMemory();
        }
	}

	public bool CanPlaySoundEffect()
	{
        return PlayerPrefs.GetInt(EffectSoundKey, 1) == 1;
	}

	public void SetCanPlaySoundEffect(bool flag)
	{
		if(flag)
		{
			PlayerPrefs.SetInt(EffectSoundKey, 1);

            SetEffectSoundVolume(.5f);
        }
        else
        {
			PlayerPrefs.SetInt(EffectSoundKey, 0);

            SetEffectSoundVolume(0f);
        }
	}

    public void SetBackSoundVolume(float volumeNum)
    {
       audioResource.volume = volumeNum;
        PlayerPrefs.SetFloat(BackSoundVolumeKey, volumeNum);

        // A positive volume also switches music on and restarts the remembered track. A volume of
        // 0 or less only clears the flag, and audioResource stays at that volume.
        if(volumeNum > 0){
            PlayerPrefs.SetInt(BackSoundKey, 1);
            if (curClipName != null)
                PlayBacksound(curClipName, true);
        }
      else
			PlayerPrefs.SetInt(BackSoundKey, 0);
    }

    /// <summary>
    /// Reads the saved value, not audioResource.volume, with its own default of 0.5.
    /// </summary>
    public float GetBackSoundVolume()
    {
        return PlayerPrefs.GetFloat(BackSoundVolumeKey, 0.5f);
    }

    /// <summary>
    /// Only the stored value changes, so effects already playing keep their volume and the next
    /// Play uses the new one.
    /// </summary>
    public void SetEffectSoundVolume(float volumeNum)
    {
        effectSoundVolume = volumeNum;
     
        PlayerPrefs.SetFloat(EffectSoundVolumeKey, volumeNum);

        if (volumeNum > 0)
            PlayerPrefs.SetInt(EffectSoundKey, 1);
        else
            PlayerPrefs.SetInt(EffectSoundKey, 0);
    }

    public float GetEffectSoundVolume()
    {
        return effectSoundVolume;
    }

    public void Play(AudioClip clip,Vector3 position) //放的附加的音
	{
		if(!CanPlaySoundEffect())
			return;

		// This overload plays at PlayClipAtPoint's default full volume, not effectSoundVolume, and
		// does not use the clip cache.
		AudioSource.PlayClipAtPoint(clip, position);
	}

	public void Play (string name)
	{
        if (!CanPlaySoundEffect())
			return;
        var audioClip = LoadAudioClip(name);

        if (audioClip == null)
		{
			Debug.LogError("没有找到该资源，名称="+name);
            return;
		}

		AudioSource.PlayClipAtPoint(audioClip, Vector3.zero, effectSoundVolume);
	}

    public void Play (string name, Action complete)
    {
        if (!CanPlaySoundEffect())
            return;
        var audioClip = LoadAudioClip(name);

        if (audioClip == null)
        {
			Debug.LogError("没有找到该资源，名称="+name);
            return;
        }

        AudioSource.PlayClipAtPoint(audioClip, Vector3.zero, effectSoundVolume);
        // complete runs after the clip length in seconds. It never runs when effects are off or
        // the clip is missing.
        StartCoroutine(Delay(audioClip.length, complete));
    }

    /// <summary>
    /// Plays the paths in sequence and consumes the caller's list. Each step plays the first entry,
    /// removes it and waits that clip's length before recursing. With "a" (2 s) and "b" (3 s), b
    /// starts at 2 s and the list is empty after 5 s. A missing clip, or effects switched off,
    /// stops the chain and leaves the rest in the list.
    /// </summary>
    public void Play(List<string> names )
    {
        if (!CanPlaySoundEffect())
            return;
        if(names.Count == 0)
			return;
        
        var name = names[0];
        var audioClip = LoadAudioClip(name);

        if (audioClip == null)
        {
			Debug.LogError("没有找到该资源，名称="+name);
            return;
        }

		AudioSource.PlayClipAtPoint(audioClip, Vector3.zero, effectSoundVolume);

        names.RemoveAt(0);

        StartCoroutine(Delay(audioClip.length,()=>{
			Play(names);
		}));
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so a time scale of 0 holds the callback back.
    /// </summary>
    IEnumerator Delay(float time, Action complete)
    {
        yield return new WaitForSeconds(time);

        complete();
    }

    public void StopSoundEffect()
    {
        // Stops every active AudioSource except the music source, including the dedicated one and
        // the temporary sources created by PlayClipAtPoint.
        AudioSource[] resources = FindObjectsOfType<AudioSource>();
        if (resources == null || resources.Length == 0)
            return;

        for (int index = 0; index < resources.Length; index++)
        {
            if (resources[index] != audioResource)
            {
                resources[index].Stop();
            }
        }
    }

    public void PlayOnlySe(string path,bool isLoop = false)
    {
        if (!CanPlaySoundEffect())
            return;

        // The source is built once and survives scene loads, so each call replaces the clip it is
        // playing.
        if (onlySeAudioResource == null)
        {
            GameObject go = new GameObject("OnlySeAudioResource");
            onlySeAudioResource = go.AddComponent<AudioSource>();
            DontDestroyOnLoad(go);
        }

        var clip = LoadAudioClip(path);

        if (clip == null)
        {
            Debug.LogError("没姓业礁米试矗??劈" + path);
            return;
        }
        onlySeAudioResource.loop = isLoop;
        onlySeAudioResource.clip = clip;
        onlySeAudioResource.Play();
    }

    public void StopOnlySe()
    {
        // Stop keeps the clip assigned; only the next PlayOnlySe replaces it.
        if (onlySeAudioResource == null)
            return;
        onlySeAudioResource.Stop();
    }
}
