/*
 * Manages cart objects between two areas: the parking slots in MainUIForm.fuseList and the track
 * grid tracked by harvesterLists. Generate and Upgrade create pooled Harvester objects, Reset
 * parents a cart into a slot and reports it through UpdateParkingInfo, and FindPos supplies the
 * first free slot for buying carts, returning them to parking or sending back a cart that cannot
 * merge. Fuse handles a cart dropped on an occupied slot: two carts of equal level merge into one
 * of the next level, otherwise the dropped cart is sent back. UpTramcar moves a cart onto the
 * grid, numbers it and updates revenue, and CanUp reports whether another cart fits.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class HarvesterManager : Singleton<HarvesterManager>
{
    /// <summary>
    /// 收割车池管理器的名字
    /// </summary>
    public string harPoolName = "HarvesterPool";

    /// <summary>
    /// 收割车对象
    /// </summary>
    public GameObject prefabsGo;

    /// <summary>
    /// 保存收割车的列表
    /// </summary>
    public List<GameObject> harvesterLists = new List<GameObject>();

    void Awake()
    {
        // Awake reads the prefab from MainUIForm.Current, so the main form must exist before this
        // singleton wakes; the pool is registered under harPoolName, which Generate and Upgrade
        // hand to each Harvester.
        prefabsGo = MainUIForm.Current.harvester;
        ObjPool.ObjectPoolManager.Instance.CreatePool(harPoolName,10,100,prefabsGo);
    }
    /// <summary>
    /// 生成收割车
    /// </summary>
    /// <param name="buyLV">收割车的等级</param>
    /// <returns></returns>
    public Harvester Generate(int buyLV)
    {
        // buyLV is used as given, with no cap and no maximum-level bookkeeping, unlike Upgrade.
        Harvester harvester = new Harvester(buyLV);
        harvester.poolName = harPoolName;
        harvester.Unlock();
        return harvester;
    }
    /// <summary>
    ///合成后的收割车
    /// </summary>
    /// <param name="index">收种车等级序号</param>
    /// <returns></returns>
    public Harvester Upgrade(int index)
    {
        //合成收割车
        GameControl.Instance.GetCar(index+1);
        TimePropManager.Instance.AddCar(index + 1);
        // index is the level of the two merged carts and the result has level index+1: merging two
        // level 3 carts builds a level 4 cart.
        Harvester harvester = new Harvester(index + 1);
        //最高等级判断

        if (index+1 > ArchiveManager.CarCurrentMaxLv)
        { 
            //最高等级解锁

            if (( index + 1)<=60 )
            {
                // When the new level passes the saved maximum it becomes the maximum: with a
                // maximum of 3 and a new level of 4, 4 is stored and NewCar is called with 3, the
                // source level; levels above 60 leave the maximum unchanged.
                ArchiveManager.CarCurrentMaxLv = index + 1;
                MainUIForm.Current.NewCar(index);
            }
         
            

        }
        harvester.poolName = harPoolName;
        harvester.Unlock();
        return harvester;
    }
    /// <summary>
    /// 放下收割车
    /// </summary>
    /// <param name="go"></param>
    public void UpTramcar(GameObject go,int id=999)
    {
        HarvesterDowm harDowm = go.GetComponent<HarvesterDowm>();
        // cars is indexed from zero by level, so a level 1 cart reads cars[0].
        Car car = GameControl.Instance.cars[harDowm.lv-1];
        go.transform.parent = MainUIForm.Current.grid;

        // Destroying the overriding Canvas and re-enabling the Button undoes what HarvesterDowm's
        // click added, so the cart returns to normal sorting and can be clicked again.
        Destroy(go.gameObject.GetComponent<Canvas>());
        go.GetComponent<Button>().enabled = true;

        MainUIForm.Current.UpdateTramcarCount();   

        int lv = go.GetComponent<HarvesterDowm>().lv;

        harvesterLists.Add(go);
        // The name is zero-based and location is one-based: the third cart added is named "car2"
        // and gets location 3.
        go.name = "car" + (harvesterLists.Count -1);
        go.GetComponent<HarvesterDowm>().location = harvesterLists.Count;

        // The level label prefab is optional; without it, or without a CarLevelLabel component on
        // it, the cart still goes on the grid and only an error is logged.
        GameObject carLvl = GameMain.GameEntry.OtherData["CarLevelLabel"] as GameObject;
        if (carLvl != null)
        {
            carLvl = GameObject.Instantiate<GameObject>(carLvl);
            carLvl.transform.SetParent(go.transform);
            carLvl.transform.localPosition = Vector3.zero;
            carLvl.transform.localScale = Vector3.one;
            carLvl.name = "CarLevelLabel";

            CarLevelUILabel lbl = carLvl.GetComponent<CarLevelUILabel>();
            if (lbl != null)
            {
                lbl.Level = string.Format("LV:{0}",lv);
            }
            else
            {
                Debug.LogError("找不到 CarLevelLabel组件");
            }
            
        }
        else
        {
            Debug.LogError("找不到 CarLevelLabel游戏对象");
        }


        //生成一个收割车
        MarModController.Ins.GenerateHarClone(new Harvester(lv));

        // id defaults to 999 when the caller gives none, and that value is what the event carries.
        EventDispatcher.Dispatch("OnActorEnterBattle", id);

        //更新收入
        MainUIForm.Current.Revenue(car.Income,Unit2String.UType(car.IncomeUnit),false);
    }


    /// <summary>
    /// 购买收割车
    /// </summary>
    /// <param name="defaultLV"></param>
    /// <param name="pos"></param>
    public void BuyTramcar(int defaultLV,int pos)
    {
        // pos is used directly as a fuseList index, so callers must pass a free slot, usually one
        // from FindPos.
        Harvester harvester = Singleton<HarvesterManager>.Instance.Generate(defaultLV);
        Reset(harvester,pos);
        GameControl.Instance.GetCar(defaultLV);
        TaskManager.Instance.TestingTask();
    }

    /// <summary>
    /// 查找空位
    /// </summary>
    /// <returns></returns>
    public int FindPos()
    {   //从左到右，从上到下查找位置，返回父容器的子物体位置下标
        int pos = -1;
        // Slots are scanned in fuseList order and the first match wins; a slot counts as free when
        // it has exactly GameControl.carIndex children, its lock object is inactive and carPosList
        // marks it 0, and -1 means no slot qualifies.
        for (int i = 0; i < MainUIForm.Current.fuseList.Count; i++)
        {
            if(MainUIForm.Current.fuseList[i].childCount==GameControl.Instance.carIndex&&
                (!MainUIForm.Current.lockList[i].activeInHierarchy)&&
                GameControl.Instance.carPosList[i] == 0)
            { 
                pos = i;
                break;
            }
        }
        return pos;
    }
    /// <summary>
    /// 复位4号原件
    /// </summary>
    /// <param name="harvester">收割车对象</param>
    /// <param name="index">父容器的子物体位置下标</param>
    public void Reset(Harvester harvester,int index)
    {
        GameObject harGo = harvester.gameObject;
        harGo.transform.SetParent(MainUIForm.Current.fuseList[index]);
        harGo.transform.localScale = Vector3.one;
        harGo.transform.localPosition = Vector3.zero;
        harGo.transform.localEulerAngles = Vector3.zero;
        // Only this overload sets the Image sprite from the Harvester's icon; the GameObject
        // overload keeps whatever sprite the object already has.
        harGo.GetComponent<Image>().sprite = harvester.Icon;

        //告诉MainUIForm该子节点有物体啦！
        MainUIForm.Current.UpdateParkingInfo(index, true,harGo);
    }
    /// <summary>
    /// 复位4号原件
    /// </summary>
    /// <param name="go">GameObject对象</param>
    /// <param name="index">父容器的子物体位置下标</param>
    public void Reset(GameObject go, int index)
    {
        go.transform.SetParent(MainUIForm.Current.fuseList[index]);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;

        //告诉MainUIForm该子节点有物体啦！
        MainUIForm.Current.UpdateParkingInfo(index, true, go);
    }

    /// <summary>
    /// 融合
    /// </summary>
    /// <param name="tramcar">停车场的收割车（进行融合的对象）</param>
    /// <param name="index">	
    /// 父容器的子物体位置下标</param>
    public void Fuse(GameObject tramcar, int index, int from)
    {
        GameObject comingTramcar = tramcar;
        int comingLv = comingTramcar.GetComponent<HarvesterDowm>().lv;

        //放置的收割车
        var putOneTramcar =MainUIForm.Current.fuseList[index].GetChild(GameControl.Instance.carIndex).gameObject ;
        // The slot's occupant is its child at index carIndex, so the target slot must already hold
        // a cart at that position.
        int putLv = putOneTramcar.GetComponent<HarvesterDowm>().lv;

        // Carts at or above the current base's level cap go back to a free slot (their own slot
        // from when none is free) with tip 11 instead of merging.
        if (Singleton<BaseSystem>.Instance.LevelCapRange[Singleton<BaseSystem>.Instance.currentBaseLv][1] <= comingLv)
        {
            Singleton<HarvesterManager>.Instance.Reset(comingTramcar, FindPos() != -1 ? FindPos() : from);
            GameTipUIForm.Instance.ShowTip(Singleton<BaseSystem>.Instance.TipSettingList[11].type, Singleton<BaseSystem>.Instance.TipSettingList[11].display);
        }
        else
        {
            if (comingLv == putLv)
            {
                FuseCtrl fuseCtrl=   putOneTramcar.transform.parent.GetComponent<FuseCtrl>();
                if (fuseCtrl!=null&&fuseCtrl.IsEnable)//防止合成多次
                {
                    DebugUtil.Log("融合的级数+ " + comingLv + " &&"+ putLv, "");
                    //移除定时器
                    TimePropManager.Instance.RemoveCar(comingLv);
                    TimePropManager.Instance.RemoveCar(putLv);

                    //释放原数据
                    Object.Destroy(tramcar);
                    Object.Destroy(MainUIForm.Current.fuseList[index].GetChild(GameControl.Instance.carIndex).gameObject);

                    //合成收割车 
                          
                    Harvester harvesterNew = Singleton<HarvesterManager>.Instance.Upgrade(comingLv);
                    Reset(harvesterNew, index);
                    harvesterNew.gameObject.SetActive(false);
                    MainUIForm.Current.Combine(harvesterNew.gameObject, harvesterNew.Lv, MainUIForm.Current.fuse.transform,
                        MainUIForm.Current.fuseList[index].position, index);
                    EventDispatcher.Dispatch("OnCombineThing", putLv + 1);

                    //买车成就
                    EventMgr.Ins.DispatchCoreEvent(EventID.EID_UISound,
                        new object[] { 10003 });

                    // Clearing IsEnable stops this slot from merging again until something else
                    // sets the flag back.
                    fuseCtrl.IsEnable = false;
                }
                else //不能合成
                {
                    Singleton<HarvesterManager>.Instance.Reset(comingTramcar, FindPos());
                    return;
                }
                
            }
            else
            {
                DebugUtil.Log("无法融合", "yellow");
                // Carts of different levels do not merge; the dropped cart goes to the first free
                // slot.
                Singleton<HarvesterManager>.Instance.Reset(comingTramcar, FindPos());
            }

        }

    }
    /// <summary>
    /// 是否可以上车
    /// </summary>
    /// <returns></returns>
    public static bool CanUp()
    {
        // Both limits must allow one more cart: the grid holds fewer children than tramcarTotal,
        // and harvesterLists is shorter than BaseSystem.LimitNumber.
        if (MainUIForm.Current.grid.childCount < MainUIForm.Current.tramcarTotal
            && Singleton<BaseSystem>.Instance.LimitNumber
            > Singleton<HarvesterManager>.Instance.harvesterLists.Count)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
