/*
 * Resolves a path to a prefab through GameMain.GameEntry.OtherData and keeps each result in a
 * static dictionary keyed by path. New clones that cached prefab.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefabManager : MonoBehaviour
{
    public const string FileName = "PrefabList";
    public const string Filter = "prefab";
    private static Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

    public static GameObject Load(string path)
    {
        if (!Prefabs.ContainsKey(path))
        {

            var assetName = GameMain.GameEntry.OtherData.GetAssetFromPath(path);
            // A null lookup result is stored too, so a path that failed once is never looked up
            // again.
            Prefabs[path] = GameMain.GameEntry.OtherData[assetName] as GameObject;



        }
        return Prefabs[path];
    }

    public static GameObject New(string path)
    {
        return Instantiate(Load(path));
    }
}
