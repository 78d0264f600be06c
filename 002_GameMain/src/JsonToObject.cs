/*
 * Parses a JSON array with LitJson into a T array and copies its items into a new List; the file
 * overload first reads the whole file as text.
 */
using System.Collections.Generic;
using System.IO;
using LitJson;

public static class JsonToObject
{
    public static List<T> JsonToObject_ByJsonFile<T>(string filePath)
    {
        string jsonContent=File.ReadAllText(filePath);
        return JsonToObject_ByJsonContent<T>(jsonContent);
    }

    public static List<T> JsonToObject_ByJsonContent<T>(string conntent)
    {
        T[] items = JsonMapper.ToObject<T[]>(conntent);
        List<T> list = new List<T>();
        for (int i = 0; i < items.Length; i++)
        {
            list.Add(items[i]);
        }
        return list;
    }

}
