/*
 * Pays coins for one active car on a timer: every speed seconds it adds speed times income, in
 * incomeUnit, to the archived coin total and refreshes the money display. On_Off starts the timer
 * from zero or pauses it.
 */
using UnityEngine;

public class Income : MonoBehaviour
{
    public double speed;
    public double income;
    public string incomeUnit = "";
    public float time = 0;

    private bool isStart = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            time += Time.deltaTime;
            if (time >= speed)
            {
                time = 0;

                string add = Unit2String.UnitToString(speed * income, Unit2String.UType(incomeUnit));
                ArchiveManager.Coin = CalculatorUtil.Addtion(ArchiveManager.Coin, add);
                MainUIForm.Current.UpdateMoney();
            }
        }
    }

    public void On_Off(bool flag)
    {
        if (flag)
        {
            time = 0;
        }
        isStart = flag;
    }
}
