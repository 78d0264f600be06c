/*
 * Keeps the levels of the player's cars in an ascending list and saves it to
 * ArchiveManager.TimeProp as a comma-separated string, loading it back from there. It also
 * computes the income of the ten highest-level cars over a span of time. Init has to be called
 * before the list reflects the save, and Save has to be called to persist changes. Per-car income
 * comes from GameControl.Instance.cars, indexed by level minus one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TimePropManager : MonoBehaviour
{
    private static TimePropManager _instance;
    public static TimePropManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Requires a GameObject named GameControl in the scene; the component is added to
                // it when missing.
                _instance = GameObject.Find("GameControl").GetComponent<TimePropManager>();
                if (_instance == null)
                {
                    _instance = GameObject.Find("GameControl").AddComponent<TimePropManager>();
                }
            }
            return _instance;
        }
    }
    /// <summary>
    /// Holds car levels, duplicates allowed; AddCar keeps the list ascending.
    /// </summary>
    private List<int> cars = new List<int>();

    private TimePropManager()
    {
    }

    public void Init()
    {
        // Recovery appends, so calling Init twice would hold each saved car twice.
        Recovery(ArchiveManager.TimeProp);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 添加一辆车到计算器中
    /// </summary>
    public void AddCar(int lv)
    {
        cars.Add(lv);
        // Bubble-sorts after appending; for example, [1,3,5] plus 2 becomes [1,2,3,5].
        for (int i = 0; i < cars.Count - 1; i++)
        {
            for (int j = 0; j < cars.Count - 1 - i; j++)
            {
                if (cars[j] > cars[j + 1])
                {
                    int temp = cars[j];
                    cars[j] = cars[j + 1];
                    cars[j + 1] = temp;
                }
            }
        }
    }

    /// <summary>
    /// 移除一辆车
    /// </summary>
    public void RemoveCar(int lv)
    {
        // Removes only the first matching level; an absent level leaves the list unchanged.
        cars.Remove(lv);
    }

    public void Save()
    {
        string s = "";
        // For example, [1,2,5] saves as "1,2,5", and an empty list saves an empty string.
        for (int i = 0; i < cars.Count; i++)
        {
            if (i == 0)
            {
                s = cars[i].ToString();
            }
            else
            {
                s = s + "," + cars[i];
            }
        }

        ArchiveManager.TimeProp = s;
    }

    /// <summary>
    /// 恢复存档
    /// </summary>
    private void Recovery(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        string[] s = str.Split(',');
        for (int i = 0; i < s.Length; i++)
        {
            // A piece that is not an integer makes int.Parse throw. Levels are added in saved
            // order without sorting.
            cars.Add(int.Parse(s[i]));
        }
    }

    /// <summary>
    /// 计算最大的10辆车每秒的领取
    /// </summary>
    private string Car10Income()
    {
        int count = 0;
        string income = "";
        // Walks from the end, so with the list ascending, the highest levels are summed first.
        for (int i = cars.Count - 1; i >= 0; i--)
        {
            if (count >= 10)
            {
                break;
            }
            // Levels beyond the configured cars are skipped and do not count toward the ten.
            if (cars[i] > GameControl.Instance.cars.Count)
            {
                continue;
            }
            income = CalculatorUtil.Addtion(income, Unit2String.UnitToString(GameControl.Instance.cars[cars[i] - 1].Income, Unit2String.UType(GameControl.Instance.cars[cars[i] - 1].IncomeUnit)));
            count++;
        }
        if (string.IsNullOrEmpty(income))
        {
            // Returns null when no car qualified; TimePropIncome turns that into "0".
            return null;
        }
        //转化成大单位存储
        income = Unit2String.StringToUnit(income, true);
        return income;
    }

    /// <summary>
    /// 计算一段时间后的收入
    /// </summary>
    /// <param name="time"></param>
    /// <param name="flag">分解字符串中带分割符 true为带</param>
    public string TimePropIncome(double time, bool flag = false)
    {
        string s = "";
        s = Car10Income();
        if (string.IsNullOrEmpty(s))
        {
            return "0";
        }
        // The income string is "value|unit". For example, a value of 2.5 and time 60 give 150 in
        // the same unit. StringToUnit names the unit by its position, three digits a step, so the
        // zeros are put back as three per position.
        string[] ss = s.Split('|');
        double income = 0;
        if (ss.Length > 0)
        {
            income = double.Parse(ss[0]) * time;
        }

        if (ss.Length > 1)
        {
            s = Unit2String.UnitToString(income, (UnitType)(3 * Array.IndexOf(Enum.GetNames(typeof(UnitType)), ss[1])));
        }
        else
        {
            s = income.ToString();
        }

        if (flag)
        {
            s = Unit2String.StringToUnit(s, false);
        }
        return s;
    }
}
