/*
 * Keeps one Income timer object for each active harvester, indexed by the harvester's id. Add
 * takes a timer from the pool or creates one, configures it from the car table for the harvester's
 * level, and stores it in the harvester's slot. Reduce stops that timer, clears the slot and
 * returns the object to the pool. AddCoin pays a one-off amount for a level and a duration.
 */
using System.Collections.Generic;
using UnityEngine;

public class IncomeControl : MonoBehaviour
{
    private static IncomeControl _instance;
    public static IncomeControl Instance
    {
        get
        {
            if (_instance == null)
            {
                //用于管理实例的唯一性
                _instance = GameObject.Find("GameControl").GetComponent<IncomeControl>();
                if (_instance == null)
                {
                    //用于管理实例的唯一性
                    _instance = GameObject.Find("GameControl").AddComponent<IncomeControl>();
                    // Init, which creates the Income parent object, runs only when the component
                    // has to be added here.
                    _instance.Init();
                }
            }
            return _instance;
        }
    }

    public List<GameObject> carIncome = new List<GameObject>();
    private List<GameObject> carIncomePool = new List<GameObject>();

    private GameObject IncomeParent;

    private IncomeControl()
    {
    }

    private void Init()
    {
        IncomeParent = new GameObject();
        IncomeParent.name = "Income";
    }

    void Update()
    {
    }

    public void AddCoin(int lv, float time)
    {
        // Car data is indexed by level minus one, so level 1 uses cars[0]; the amount is time
        // multiplied by that car's income, in its unit.
        string add = Unit2String.UnitToString(time * GameControl.Instance.cars[lv - 1].Income, Unit2String.UType(GameControl.Instance.cars[lv - 1].IncomeUnit));
        Debug.Log("-------------------------加钱---------------------------------" + add);
        ArchiveManager.Coin = CalculatorUtil.Addtion(ArchiveManager.Coin, add);
        MainUIForm.Current.UpdateMoney();
    }

    public void Add(GameObject go)
    {
        HarvesterDowm harvester = go.GetComponent<HarvesterDowm>();
        int lv = harvester.lv;
        // A harvester without a slot (id -1) gets index carIncome.Count, so its timer is appended;
        // a harvester that already has an id overwrites its slot.
        if (harvester.id == -1)
        {
            harvester.id = carIncome.Count;
        }

        GameObject goIn;
        Income income;
        if (carIncomePool.Count == 0)
        {
            goIn = new GameObject();
            income = goIn.AddComponent<Income>();
            goIn.transform.SetParent(IncomeParent.transform);
        }
        else
        {
            goIn = carIncomePool[0];
            goIn.SetActive(true);
            carIncomePool.Remove(goIn);
            income = goIn.GetComponent<Income>();
        }

        goIn.name = GameControl.Instance.cars[lv - 1].Name;
        income.speed = GameControl.Instance.cars[lv - 1].Speed;
        income.income = GameControl.Instance.cars[lv - 1].Income;
        income.incomeUnit = GameControl.Instance.cars[lv - 1].IncomeUnit;
        income.On_Off(true);


        if (harvester.id == carIncome.Count)
        {
            carIncome.Add(goIn);
        }
        else
        {
            carIncome[harvester.id] = goIn;
        }
    }

    public void Reduce(GameObject go)
    {
        HarvesterDowm harvester = go.GetComponent<HarvesterDowm>();
        Debug.LogError("harvester.id " + harvester.id);
        GameObject goIn = carIncome[harvester.id];
        goIn.GetComponent<Income>().On_Off(false);

        // The slot is set to null rather than removed, so the other harvesters' ids stay valid.
        carIncome[harvester.id] = null;
        carIncomePool.Add(goIn);
        goIn.SetActive(false);
    }
}
