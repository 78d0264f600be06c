/*
 * Loads all guide rows once from the TableGuide text asset as JSON and caches them; a missing or
 * empty asset gives an empty list, so no guides exist.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameMain;
/// <summary>
/// 配置数据
/// </summary>
[Serializable]
public class TableGuideList
{
    public List<TableGuide> list;
    private static TableGuideList _inst;
    public static TableGuideList inst
    {
        get
        {
            if (_inst == null)
            {
                var textAsset = GameEntry.OtherData["TableGuide"] as TextAsset;
                if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
                {
                    _inst = JsonUtility.FromJson<TableGuideList>(textAsset.text);
                }
                else
                {
                    _inst = new TableGuideList();
                    _inst.list = new List<TableGuide>();
                }
            }
            return _inst;
        }
    }
}
