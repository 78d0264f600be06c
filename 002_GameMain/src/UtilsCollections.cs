using System;
using System.Collections.Generic;

/// <summary>
/// Small helpers over lists and dictionaries. The Do helpers walk a snapshot, so the callback may
/// change the collection; the Get helpers return the type's default instead of throwing.
/// </summary>
public static class UtilsCollections
{
    /// <summary>
    /// Calls action(item, index) for each item; a null list does nothing.
    /// </summary>
    public static void ListDoSomething<T>(IList<T> list, Action<T, int> action)
    {
        if (list == null || action == null)
        {
            return;
        }
        T[] items = new T[list.Count];
        list.CopyTo(items, 0);
        for (int i = 0; i < items.Length; i++)
        {
            action(items[i], i);
        }
    }

    /// <summary>
    /// Calls action(key, value) for each pair; a null dictionary does nothing.
    /// </summary>
    public static void DicDoSomething<TKey, TValue>(this Dictionary<TKey, TValue> dic, Action<TKey, TValue> action)
    {
        if (dic == null || action == null)
        {
            return;
        }
        foreach (KeyValuePair<TKey, TValue> pair in new List<KeyValuePair<TKey, TValue>>(dic))
        {
            action(pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// The value under key, or default (0, null) when the key is absent or the dictionary null.
    /// </summary>
    public static TValue GetByKey<TKey, TValue>(this Dictionary<TKey, TValue> dic, TKey key)
    {
        TValue value;
        if (dic != null && key != null && dic.TryGetValue(key, out value))
        {
            return value;
        }
        return default(TValue);
    }

    /// <summary>
    /// The item at index, or default (null) when the index is out of range or the list null.
    /// </summary>
    public static T GetByIndex<T>(this List<T> list, int index)
    {
        if (list == null || index < 0 || index >= list.Count)
        {
            return default(T);
        }
        return list[index];
    }
}
