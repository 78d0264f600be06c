using System.Collections.Generic;
using UnityEngine;
/// <summary>
///箱子变化
/// </summary>
public class BoxControl : MonoBehaviour
{
    private static BoxControl _instance;
    GameObject giveBoxPrefab, buyBoxPrefab, rareBoxPrefab;
    double timeTotal;
    double time;
    List<GameObject> boxesPool = new List<GameObject>();
    /// <summary>
    /// Looked up on the "GameControl" object. Init only runs here when the component has to be
    /// added, not when it is found.
    /// </summary>
    public static BoxControl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find ("GameControl").GetComponent<BoxControl>();
                if (_instance == null)
                {
                    _instance = GameObject.Find("GameControl").AddComponent<BoxControl>();
                    _instance.Init();
                }
            }
            return _instance;
        }
    }

    private BoxControl()
    {
    }

    void Awake()
    {
       
    }
    public void Init()
    {
        string path = GameMain.GameEntry.OtherData.GetAssetFromPath("UIPrefabs/Box1");
        giveBoxPrefab = GameMain.GameEntry.OtherData[path] as GameObject;
        path = GameMain.GameEntry.OtherData.GetAssetFromPath("UIPrefabs/Box2");
        buyBoxPrefab = GameMain.GameEntry.OtherData[path] as GameObject;
        path = GameMain.GameEntry.OtherData.GetAssetFromPath("UIPrefabs/Box3");
        rareBoxPrefab = GameMain.GameEntry.OtherData[path] as GameObject;
        SetTimeTotal();
    }

    void SetTimeTotal()
    {
        // The int overload of Random.Range excludes the maximum, and fractions are cut off.
        // GiveMin 10 and GiveMax 20 give 10 to 19 seconds.
        timeTotal = UnityEngine.Random.Range((int)GameControl.Instance.gameInfo.GiveMin, (int)GameControl.Instance.gameInfo.GiveMax);
    }
    void Update()
    {
        time += Time.deltaTime;
        // time keeps growing while a guide runs, so a box drops on the first frame after the guide
        // ends.
        if (time >= timeTotal && !GuideManager.instance.IsGuiding)
        {
            time = 0;
            SetTimeTotal();
            // A rare box needs the draw, the RareBox flag at 0, and the unlock. The flag is set to
            // 1 as soon as one is created (CreatBox), so only one is made while it stays set.
            if (UnityEngine.Random.Range(0, 100) / 100f < GameControl.Instance.gameInfo.RareBox
                && ArchiveManager.RareBox == 0 && UnlockManager.RareBox())
            {
                CreatBox(Boxtype.Rare, ArchiveManager.CarCurrentMaxLv + (int)GameControl.Instance.gameInfo.RareBoxLv);
            }
            else
            {
                // cars is indexed by level minus one, so this row belongs to the current max level
                // and its GiveLv is the level of the given cart.
                CreatBox(Boxtype.Give, GameControl.Instance.cars[ArchiveManager.CarCurrentMaxLv - 1].GiveLv);
            }
        }
        //测试提前出稀有宝箱
        if (Input.GetKeyDown(KeyCode.S) && Application.isEditor)
        {
            CreatBox(Boxtype.Rare, ArchiveManager.CarCurrentMaxLv + (int)GameControl.Instance.gameInfo.RareBoxLv);
        }
    }
    //箱子的创造
    /// <summary>
    /// 箱子（下落）
    /// </summary>
    /// <param name="boxtype"></param>
    /// <param name="lv"></param>
    public void CreatBox(Boxtype boxtype, int lv)
    {
        // -1 means no slot is free. The box is skipped, but the timer has already been reset.
        int index = Singleton<HarvesterManager>.Instance.FindPos();//得到应该放置的位置角标
        if (index == -1)
            return;
        GameObject go = NewBox(boxtype, MainUIForm.Current.fuseList[index], new Vector3(0, -300, 0), Vector3.one);

        Box box = go.GetComponent<Box>();
        box.boxtype = boxtype; ;
        box.Pos = index;
        box.carLv = lv;
        if (boxtype == Boxtype.Rare)
            ArchiveManager.RareBox = 1;
        box.BoxLuoXiaTween(() =>
        {
        });
    }
    /// <summary>
    /// 箱子（购买生成）
    /// </summary>
    /// <param name="boxtype"></param>
    /// <param name="lv"></param>
    /// <param name="index"></param>
    public void CreatBox(Boxtype boxtype, int lv, int index)
    {
        // No free-slot check is made here. The caller provides the slot index.
        GameObject go = NewBox(boxtype, MainUIForm.Current.fuseList[index], Vector3.zero, Vector3.one);

        Box box = go.GetComponent<Box>();
        box.boxtype = boxtype;
        box.Pos = index;
        box.carLv = lv;
        box.Init();
    }

    void SetBox(GameObject go, int index)
    {
        go.transform.SetParent(MainUIForm.Current.fuseList[index]);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// pool没有就新生成
    /// </summary>
    /// <param name="boxtype"></param>
    /// <returns></returns>
    GameObject NewBox(Boxtype boxtype, Transform parent, Vector3 localPos, Vector3 _localSize)
    {
        GameObject go = null;
        // Pooled boxes are matched by name. Each one is named "Box" plus its type when created, so
        // "BoxGive" is reused only for Give boxes.
        if (boxesPool.Count == 0)
        {
            go = _NewBox(boxtype);
            go.name = "Box" + boxtype;
        }
        else
        {
            for (int i = 0; i < boxesPool.Count; i++)
            {
                if (boxesPool[i].name.Contains(boxtype.ToString()))
                {
                    go = boxesPool[i];
                    boxesPool.RemoveAt(i);
                    go.SetActive(true);
                    break;
                }
            }
            if (go == null)
            {
                go = _NewBox(boxtype);
                go.name = "Box" + boxtype;
            }
        }
        go.transform.SetParent(parent);
        go.transform.localScale = _localSize;
        go.transform.localPosition = localPos;
        return go;
    }

    GameObject _NewBox(Boxtype boxtype)
    {
        GameObject go = null;
        switch (boxtype)
        {
            case Boxtype.Give:
                go = Instantiate(giveBoxPrefab, Vector3.zero, Quaternion.identity);
                break;
            case Boxtype.Buy:
                go = Instantiate(buyBoxPrefab, Vector3.zero, Quaternion.identity);
                break;
            case Boxtype.Rare:
                go = Instantiate(rareBoxPrefab, Vector3.zero, Quaternion.identity);
                break;
        }
        return go;
    }
    GameObject goPool;

    /// <summary>
    /// 进入对象池
    /// </summary>
    /// <param name="go"></param>
    public void EnteringPool(GameObject go)
    {
        // A rare box comes here once used up (opened or closed away); clearing the flag lets the
        // next rare box drop.
        if (go.GetComponent<Box>().boxtype == Boxtype.Rare)
            ArchiveManager.RareBox = 0;
        // The pool holder is created the first time it is needed, under the main form.
        boxesPool.Add(go);
        if (goPool == null)
        {
            goPool = new GameObject();
            goPool.transform.SetParent(MainUIForm.Current.transform);
            goPool.transform.localScale = Vector3.one;
            goPool.name = "BoxPool";
        }
        go.transform.SetParent(goPool.transform);
        go.SetActive(false);
    }


    /// <summary>
    /// Drops one Buy box per call and recurses until no slot is free or the GiveBox count reaches
    /// 0. With 3 pending and 2 free slots, two boxes appear and 1 stays pending. This uses the
    /// current max level's row (index CarCurrentMaxLv - 1), plus Box_5_Lv.
    /// </summary>
    public void GiveBox()
    {
        if (Singleton<HarvesterManager>.Instance.FindPos() != -1 && ArchiveManager.GiveBox > 0)
        {
            CreatBox(Boxtype.Buy, GameControl.Instance.cars[ArchiveManager.CarCurrentMaxLv - 1].GiveLv + (int)GameControl.Instance.gameInfo.Box_5_Lv);
            ArchiveManager.GiveBox--;
            GiveBox();
        }
    }
}
