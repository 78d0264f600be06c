/*
 * Stores dictionaries and lists in PlayerPrefs as strings and reads them back. Dictionaries are
 * written as "k,v|" per entry and lists as "v|" per element, so every saved string ends with '|'.
 * The readers split on '|' and drop the last piece, which is the empty one after that trailing
 * separator.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UtilsTableData
{
   /// <summary>
   /// These separators are shared, so saved keys and values must not contain either one, or reading
   /// splits them wrongly.
   /// </summary>
   static char[] token1 = new char[] { '|' };
   static char[] token2 = new char[] { ',' };

	public static Dictionary<string, string> GetStringStringDatasFromCache(string key)
	{
		Dictionary<string, string> dic = new Dictionary<string, string>();

		if (key == null) return dic;

		// A missing key reads as an empty string.
		string[] ss1 = PlayerPrefs.GetString(key, "").Split(token1);
		string[] ss2;
		int len = ss1.Length;

		UtilsCollections.ListDoSomething(ss1, (s, ind) =>
		{
			// Skips the final piece; for example, "a,1|b,2|" splits to ["a,1","b,2",""] and index
			// 2 is dropped. An unset key gives [""] and an empty result.
			if (ind == len - 1) return;
			ss2 = s.Split(token2);
			// Pieces without a comma are skipped, and anything after a second comma is ignored.
			if (ss2.Length < 2) return;
			// Add throws on a repeated key, unlike the int readers, where a later entry overwrites
			// an earlier one.
			dic.Add(ss2[0], ss2[1]);
		});

		return dic;
	}

	public static Dictionary<int, int> GetIntIntDatasFromCache(string key)
	{
		Dictionary<int, int> dic = new Dictionary<int, int>();

		if (key == null) return dic;

		string[] ss1 = PlayerPrefs.GetString(key, "").Split(token1);
		string[] ss2;
		int k;
		int v;

		int len = ss1.Length;

		UtilsCollections.ListDoSomething(ss1, (s, ind) =>
		{
			if (ind == len - 1) return;
			ss2 = s.Split(token2);
			if (ss2.Length < 2) return;

			k = 0;
			// Unparseable text becomes 0, so bad entries collapse onto key 0.
			int.TryParse(ss2[0], out k);
			v = 0;
			int.TryParse(ss2[1], out v);

			dic[k] = v;
		});

		return dic;
	}

	public static Dictionary<int, string> GetIntStringDatasFromCache(string key)
	{
		
		Dictionary<int, string> dic = new Dictionary<int, string>();

		if (key == null) return dic;

		string[] ss1 = PlayerPrefs.GetString(key, "").Split(token1);
		string[] ss2;
		int k;
		int len = ss1.Length;

		UtilsCollections.ListDoSomething(ss1, (s, ind) =>
		{
			if (ind == len - 1) return;
			ss2 = s.Split(token2);
			if (ss2.Length < 2) return;

			k = 0;
			int.TryParse(ss2[0], out k);
			dic[k] = ss2[1];
		});

		return dic;
	}

	public static Dictionary<int, long> GetIntLongDatasFromCache(string key)
	{
		Dictionary<int, long> dic = new Dictionary<int, long>();

		if (key == null) return dic;

		string[] ss1 = PlayerPrefs.GetString(key, "").Split(token1);
		string[] ss2;
		int k;
		long v;

		int len = ss1.Length;

		UtilsCollections.ListDoSomething(ss1, (s, ind) =>
		{
			if (ind == len - 1) return;
			ss2 = s.Split(token2);
			if (ss2.Length < 2) return;

			k = 0;
			int.TryParse(ss2[0], out k);
			v = 0;
			long.TryParse(ss2[1], out v);

			dic[k] = v;
		});

		return dic;
	}

	public static void SaveDatas<T1, T2>(string key, Dictionary<T1, T2> datas)
	{
		StringBuilder sb = new StringBuilder("");

		UtilsCollections.DicDoSomething(datas, (k, v) =>
		{
			// Key and value are written through their ToString formatting; for example, an entry
			// 3→7 becomes "3,7|".
			sb.AppendFormat("{0},{1}|", k, v);
		});

		PlayerPrefs.SetString(key, sb.ToString());
	}

	public static List<int> GetIntListFromCache(string key)
	{
		List<int> list = new List<int>();

		if (key == null) return list;

		string[] ss1 = PlayerPrefs.GetString(key, "").Split(token1);
		int k;
		int len = ss1.Length;

		UtilsCollections.ListDoSomething(ss1, (s, ind) =>
		{
			if (ind == len - 1) return;
			k = 0;
			// Non-numeric pieces are stored as 0 rather than skipped.
			int.TryParse(s, out k);
			list.Add(k);
		});

		return list;
	}

	public static List<long> GetLongListFromCache(string key)
	{
		List<long> list = new List<long>();

		if (key == null) return list;

		string[] ss1 = PlayerPrefs.GetString(key, "").Split(token1);
		long k;
		int len = ss1.Length;

		UtilsCollections.ListDoSomething(ss1, (s, ind) =>
		{
			if (ind == len - 1) return;
			k = 0L;
			long.TryParse(s, out k);
			list.Add(k);
		});

		return list;
	}

	public static void SaveDatas<T>(string key, List<T> list)
	{
		StringBuilder sb = new StringBuilder("");

		UtilsCollections.ListDoSomething(list, (k, v) =>
		{
			// For example, [4,9] saves as "4|9|".
			sb.AppendFormat("{0}|", k);
		});

		PlayerPrefs.SetString(key, sb.ToString());
	}
}
