using System;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;

/// <summary>
/// Sums the income of every vehicle parked under m_tfParent each frame and writes it to the main UI
/// as a per-second rate.
/// </summary>
public class CarIncomeUpdate : MonoBehaviour
{
    public Transform m_tfParent;
    public static CarIncomeUpdate Instance
    {
        get;
        private set;
    }

    /// <summary>
    /// Only the first instance becomes Instance; later copies keep running but are not reachable
    /// through it.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    /// <summary>
    /// Maps a name to the enum by its position among the declared names times three, so the third
    /// declared name gives value 6; an unknown name gives Default.
    /// </summary>
    public static UnitType GetTypeByString(string type)
    {
        string[] names = Enum.GetNames(typeof(UnitType));
        for (int i = 0; i < names.Length; i++)
        {
            if (names[i] == type)
            {
                return (UnitType)(i * 3);
            }
        }
        return UnitType.Default;
    }
    void Update()
    {
        if (m_tfParent.childCount > 0)
        {
            // Children without HarvesterDowm, such as boxes, are skipped so they add nothing.
            List<int> levels = new List<int>();
            for (int i = 0; i < m_tfParent.childCount; i++)
            {
                if (m_tfParent.GetChild(i).GetComponent<HarvesterDowm>() != null)
                {
                    levels.Add(m_tfParent.GetChild(i).GetComponent<HarvesterDowm>().lv);
                }
            }
            if(levels.Count>0)
            {
                string sum="0";
                for (int i = 0; i < levels.Count; i++)
                {
                    // lv is one-based, so level 1 reads cars[0]; a level of 0 or above the table
                    // size throws.
                    string income = Unit2String.UnitToString(GameControl.Instance.cars[levels[i] - 1].Income, Unit2String.UType(GameControl.Instance.cars[levels[i] - 1].IncomeUnit));
                    sum = CalculatorUtil.Addtion(sum, income);
                }
                // Parsing with double throws if the summed text is not plain digits, before
                // BigInteger sees it; unlike decimal, it holds the largest sums.
                double f = double.Parse(sum);
                BigInteger bi = new BigInteger();
                bi = BigInteger.Parse(sum);
                BigInteger bi1 = new BigInteger(Math.Round(GameMain.GameEntry.OtherData.CurrentIncomeCount * 100));
                BigInteger bi2 = new BigInteger(GameMain.GameEntry.OtherData.DoubleSpeed ? 2 : 1);
                // Base sum times the income count times 2 while double speed is on, e.g. 150 with
                // count 3 and double speed gives 900. The count is taken in hundredths, so 1.25 is
                // 125 and the product is divided by 100.
                bi = bi * bi1 * bi2 / 100;
                MainUIForm.Current.RevenueText.text =Unit2String.StringToUnit(bi.ToString(), false) + "/s";
            }
            else
            {
                MainUIForm.Current.RevenueText.text = "0/s";
            }
        }
        else
        {
            MainUIForm.Current.RevenueText.text = "0/s";
        }
    }
}
