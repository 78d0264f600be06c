using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Helpers of the UI framework and the game's own parsing and paying helpers. It sits in the global
/// namespace: BaseSystem, TechnologySystem and MarModController call it without "using SUIFW".
/// </summary>
public static class Helper
{
    /// <summary>
    /// The first object named childName below goParent (the whole subtree, depth first, inactive
    /// objects too), or null.
    /// </summary>
    public static Transform FindTheChildNode(GameObject goParent, string childName)
    {
        if (goParent == null)
        {
            return null;
        }
        return FindInChildren(goParent.transform, childName);
    }

    private static Transform FindInChildren(Transform parent, string childName)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == childName)
            {
                return child;
            }
            Transform found = FindInChildren(child, childName);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// The component T of the child childName of goParent, added when it has none; null when there
    /// is no such child.
    /// </summary>
    public static T AddChildNodeCompnent<T>(GameObject goParent, string childName) where T : Component
    {
        Transform child = FindTheChildNode(goParent, childName);
        if (child == null)
        {
            Debug.LogWarning("Helper: no child \"" + childName + "\" under " + (goParent != null ? goParent.name : "null"));
            return null;
        }
        T component = child.GetComponent<T>();
        if (component == null)
        {
            component = child.gameObject.AddComponent<T>();
        }
        return component;
    }

    /// <summary>
    /// Whether the coins cover amount in unit (a UnitType name, as the tables give it: 3 and
    /// "Thousand" is 3000). When pay is true and they do, the amount is taken from the coins.
    /// </summary>
    public static bool ConsumeMethod(double amount, string unit, bool pay = true)
    {
        string cost = Unit2String.UnitToString(amount, Unit2String.UType(unit));
        if (!CalculatorUtil.CanBuy(cost))
        {
            return false;
        }
        if (pay)
        {
            ArchiveManager.Coin = CalculatorUtil.Subtraction(ArchiveManager.Coin, cost);
        }
        return true;
    }

    /// <summary>
    /// The whole numbers of a list field, in order: "1_2_3" gives 1, 2, 3 (EnemyBoss), "300_600"
    /// gives 300, 600 (BossCd). Null or empty gives an empty list.
    /// </summary>
    public static List<int> AnalysisToList(string content)
    {
        List<int> values = new List<int>();
        if (string.IsNullOrEmpty(content))
        {
            return values;
        }
        foreach (Match match in Regex.Matches(content, "[0-9]+"))
        {
            values.Add(int.Parse(match.Value));
        }
        return values;
    }

    /// <summary>
    /// A condition field as technology type to level: entries joined by '&amp;', each "type_level"
    /// ("1_5&amp;2_5&amp;3_5"). An entry with a bracket takes its level from the bracket
    /// ("1f_21:00[1]" is type 1, level 1); otherwise the level is its last number. Null or empty
    /// gives null.
    /// </summary>
    public static Dictionary<int, int> AnalysisToDictionary(string content)
    {
        if (string.IsNullOrEmpty(content))
        {
            return null;
        }
        Dictionary<int, int> values = new Dictionary<int, int>();
        foreach (string entry in content.Split('&'))
        {
            MatchCollection numbers = Regex.Matches(entry, "[0-9]+");
            if (numbers.Count == 0)
            {
                continue;
            }
            int key = int.Parse(numbers[0].Value);
            Match bracket = Regex.Match(entry, "\\[([0-9]+)\\]");
            int value = bracket.Success ? int.Parse(bracket.Groups[1].Value) : int.Parse(numbers[numbers.Count - 1].Value);
            values[key] = value;
        }
        return values;
    }

    /// <summary>
    /// The lines of an archive string, split at '\n'; a text ending in a newline gives an empty last
    /// piece (TechnologySystem skips it).
    /// </summary>
    public static List<string> SplitPrefabString(string content)
    {
        if (content == null)
        {
            return new List<string>();
        }
        return new List<string>(content.Split('\n'));
    }
}
