/*
 * Immutable pair of a string key and an object value, both set only through the constructor and
 * exposed read-only.
 */
using UnityEngine;

public class KeyValuesUpdate{

    private string _Key;
    public string Key
    {
        get { return _Key; }
    }
    private object _Values;
    public object Values
    {
        get { return _Values; }
    }
    /// <summary>
    /// 构造函数
    /// </summary>
    public KeyValuesUpdate(string key, object valueObj)
    {
        this._Key = key;
        this._Values = valueObj;
    }
}
