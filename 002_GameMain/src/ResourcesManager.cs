/*
 * Loads Unity objects by path and caches them per path in one dictionary, on an instance that
 * registers itself in Awake. Load resolves the path through GameMain.GameEntry.OtherData. LoadAsyn
 * goes through Resources.LoadAsync, and WWWLoadAsyn downloads with WWW and hands back the texture.
 * Both asynchronous paths run as coroutines on this component, report progress each frame and
 * write into the same cache that Load reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ResourcesManager : MonoBehaviour {

	private static ResourcesManager instance;

	public static ResourcesManager Instance
	{
		get { return instance; }
	}

	private Dictionary<string, UnityEngine.Object> Cache = new Dictionary<string, UnityEngine.Object>();

	void Awake()
	{
		// Instance stays null until this Awake runs, and a later ResourcesManager replaces it.
		instance = this;
	}

	void Start () {
		
	}
	
	public Sprite LoadSprite(string path)
	{
		GameObject obj = Load<GameObject>(path);
		if (obj == null)
		{
			Debug.LogError("不存在这个对象，请检查路径！");
			return null;
		}
		// The sprite is taken from the SpriteRenderer of a loaded GameObject, so the path must
		// name a GameObject, not a Sprite asset.
		return obj.GetComponent<SpriteRenderer>().sprite;
	}

	/// <summary>
	/// 加载资源
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="path"></param>
	/// <returns></returns>
	public T Load<T>(string path) where T : UnityEngine.Object
	{
		// A cached entry that compares equal to null, such as a destroyed object, falls through to
		// a fresh lookup.
		if (Cache.ContainsKey(path) && Cache[path] != null)
			return Cache[path] as T;

		if (string.IsNullOrEmpty(path))
			return null;

		T item = null;

        var assetName = GameMain.GameEntry.OtherData.GetAssetFromPath(path);
		item = GameMain.GameEntry.OtherData[assetName] as T;
		
		
		// 缓存它
		if (item != null)
		{
			// Failed lookups are not cached, so each call retries them.
			Cache[path] = item;
		}


		return item;
	}

	/// <summary>
	/// 异步加载
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="path"></param>
	/// <param name="progressAction"></param>
	/// <param name="completeAction"></param>
	public void LoadAsyn<T>(string path, Action<float> progressAction, Action<T> completeAction) where T : UnityEngine.Object
	{
		ResourceRequest rr = Resources.LoadAsync(path);

		StartCoroutine(LoadResourceAsyn<T>(rr, path, progressAction, completeAction));
	}

	IEnumerator LoadResourceAsyn<T>(ResourceRequest rr, string path, Action<float> progressAction, Action<T> completeAction) where T : UnityEngine.Object
	{
		if (rr == null)
		{
			yield return null;
			yield break;
		}

		// Progress is reported once per frame while loading; the finished state is not reported
		// through progressAction.
		while (!rr.isDone)
		{
			if (progressAction != null)
				progressAction(rr.progress);

			yield return null;
		}

		// A null asset ends the coroutine without calling completeAction.
		if (rr.asset != null)
		{
			T item = rr.asset as T;
			Cache[path] = item;

			if (completeAction != null)
				completeAction(item);
		}
	}

	IEnumerator LoadAssetsAsyn<T>(string path, Action<float> progressAction, Action<T> completeAction) where T : UnityEngine.Object
	{
		WWW www = new WWW(path);

		if (www == null)
		{
			yield return null;
			yield break;
		}

		while (!www.isDone)
		{
			if (progressAction != null)
				progressAction(www.progress);

			yield return null;
		}

		if (www.isDone && www.error == null)
		{
			// Only the downloaded texture is used, so a T that Texture2D cannot be cast to yields
			// null.
			T item = www.texture as T;
			Cache[path] = item;

			if (completeAction != null)
				completeAction(item);
		}
	}

	/// <summary>
	/// WWW异步加载
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="path"></param>
	/// <param name="progressAction"></param>
	/// <param name="completeAction"></param>
	public void WWWLoadAsyn<T>(string path, Action<float> progressAction, Action<T> completeAction) where T : UnityEngine.Object
	{
		StartCoroutine(LoadAssetsAsyn<T>(path, progressAction, completeAction));
	}

	public void ClearCache()
	{
		// Keys are copied to a list first, because removing entries while enumerating Cache.Keys
		// would throw.
		foreach(object key in new List<string>(Cache.Keys))
		{
			Cache[(string)key] = null;
			Cache.Remove((string)key);
		}
	}
}
