/*
 * Downloads images by URL one at a time, keeping textures in a memory cache and writing each one
 * as a PNG under persistentDataPath/ImageCache. LoadImage answers cache hits at once and queues
 * the rest; BeginTask starts the queue head when idle, and TaskComplete caches the result, calls
 * every queued callback for that URL and starts the next. The working flag keeps a single download
 * in flight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;

public class WebImageManager : MonoBehaviour {

    /// <summary>
    /// A queued request: the URL and the callback that receives its texture.
    /// </summary>
    class Task
    {
        public string Url { get; set; }
        public Action<Texture2D> callback { get; set; }

        public Task(string _url, Action<Texture2D> _callback)
        {
            Url = _url;
            callback = _callback;
        }
    }

    private List<Task> taskList = new List<Task>();
    private Dictionary<string, Texture2D> imageCache = new Dictionary<string, Texture2D>();

    private static WebImageManager instance;
    public static WebImageManager Instance
    {
        get
        {
            // Set in Awake, so this is null until the component has awoken, and a later instance
            // replaces an earlier one.
            return instance;
        }
    }

    private string ImageCachePath;
    private bool working = false;

    void Awake()
    {
        instance = this;
        ImageCachePath = Application.persistentDataPath + "/ImageCache";
    }

    public void LoadImage(string url, Action<Texture2D> completeAction)
    {
        if (string.IsNullOrEmpty(url))
        {
            // A null or empty URL calls back with null at once.
            completeAction(null);
            return;
        }

        string fileName = Util.md5(url);

        // A cache hit calls back synchronously, before LoadImage returns.
        if (imageCache.ContainsKey(url))
        {
            completeAction(imageCache[url]);
        }
        else
        {
            taskList.Add(new Task(url, completeAction));
        }

        BeginTask();
    }

    void BeginTask()
    {
        if(!working && taskList.Count > 0)
        {
            working = true;
            // Only the head's URL is passed; every queued request for that URL is answered
            // together in TaskComplete.
            StartCoroutine(DownloadImage(taskList[0].Url, TaskComplete));
        }
    }

    void TaskComplete(string url, Texture2D texture)
    {
        working = false;
        // A failed download passes a null texture, which is not cached, so a later request tries
        // again.
        if (!imageCache.ContainsKey(url) && texture != null)
        {
            imageCache[url] = texture;

            //保存到本地
            byte[] bytes = texture.EncodeToPNG();
            if (!Directory.Exists(ImageCachePath))
            {
                Directory.CreateDirectory(ImageCachePath);
            }
            FileStream writer = File.Open(ImageCachePath + "/" + Util.md5(url) + ".png", FileMode.Create);
            BinaryWriter bw = new BinaryWriter(writer);
            bw.Write(bytes);
            writer.Close();
        }

        // Going backward lets RemoveAt run without skipping entries; duplicate requests share one
        // download and their callbacks run last-queued first.
        for (int i = taskList.Count - 1; i >= 0; --i)
        {
            if(string.Equals(taskList[i].Url, url))
            {
                taskList[i].callback(texture);
                taskList.RemoveAt(i);
            }
        }

        BeginTask();
    }

    IEnumerator DownloadImage(string url, Action<string, Texture2D> completeAction)
    {
        WWW www = new WWW(url);

        yield return www;
        // On error the message is logged and null is passed on to the callback.
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            completeAction(url, www.texture);
        }
        else
        {
            Debug.LogError(www.error);
            completeAction(url, null);
        }
    }

    bool hasCache(string url)
    {
        // Looks for the argument plus .png in the cache folder; TaskComplete names its files by
        // Util.md5 of the URL.
        return File.Exists(ImageCachePath + "/" + url + ".png");
    }
}
