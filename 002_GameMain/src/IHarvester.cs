/*
 * Serves as the abstract base for harvesters and keeps no stats of its own. Each stat property
 * reads and writes one Car entry in GameControl.Instance.cars, chosen from the id; only the icon
 * is kept on the object. Subclasses supply the unlock, planet placement, patrol speed and assembly
 * behaviour.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class IHarvester
{
    public int ID;
    #region 属性成员
    private int mLv;
    /// <summary>
    /// The getter and setter both go to the shared Car entry, so a change made here is visible to
    /// every other holder of that list.
    /// </summary>
    public int Lv
    {
        get
        {
            return harvesterData[index].Lv;
        }
        set { harvesterData[index].Lv = value; }
    }

    private string mName;
    public string Name
    {
        get
        {
            return harvesterData[index].Name;
        }
        set { harvesterData[index].Name = value; }
    }

    private string mSpeed;
    public double Speed
    {
        get
        {
            return harvesterData[index].Speed;
        }
        set { harvesterData[index].Speed = value; }
    }
    private string mIncome;
    public double Income
    {
        get
        {
            return harvesterData[index].Income;
        }
        set { harvesterData[index].Income = value; }
    }

    private int mGiveLv;
    public int GiveLv
    {
        get
        {
            return harvesterData[index].GiveLv;
        }
        set { harvesterData[index].GiveLv = value; }
    }

    /// <summary>
    /// This is the only property backed by its own field instead of the Car entry.
    /// </summary>
    private Sprite mIcon;
    public Sprite Icon
    {
        get
        {
            return mIcon;
        }
        set { mIcon = value; }
    }

    private string mCoin;
    public double Coin
    {
        get
        {
            return harvesterData[index].Coin;
        }
        set { harvesterData[index].Coin = value; }
    }

    private int mDiamonds;
    public int Diamonds
    {
        get
        {
            return harvesterData[index].Diamonds;
        }
        set { harvesterData[index].Diamonds = value; }
    }

    private string mPrice;
    public int Price
    {
        get
        {
            return harvesterData[index].Price;
        }
        set { harvesterData[index].Price = value; }
    }
    #endregion

    private List<Car> harvesterData;
    private int index;
    public IHarvester(int id)
    {
        ID = id;
        // Ids are 1-based: id 1 maps to cars[0] and id 4 to cars[3]. The list must already hold an
        // entry at that position when a property is used.
        index = id - 1;
        // GameControl.Instance is read at construction, so GameControl must exist before any
        // harvester is built.
        harvesterData = GameControl.Instance.cars;
    }

    #region 接口成员
    public abstract void Unlock();
    public abstract void OnPlanet();
    public abstract void PatrolSpeed();
    public abstract void Assemble();
    #endregion


}
