/*
 * Builds the scene object for one cart on top of IHarvester, in one of two ways. Unlock takes an
 * object from the pool named poolName, loads the icon for the cart's ID and adds a HarvesterDowm
 * whose lv is that ID. OnPlanet loads a 3D model chosen by level, adds CarController and
 * WindScoreComponent, and then calls Assemble to attach the track and trail effects.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Harvester : IHarvester
{
    public string poolName;
    public GameObject gameObject;

    public Harvester(int id) : base(id)
    {
    }

    /// <summary>
    /// 矿车解锁
    /// </summary>
    public override void Unlock()
    {
        // With no pool name, Unlock does nothing and gameObject stays as it was.
        if (poolName != null)
        {
            gameObject = Singleton<ObjPool.ObjectPoolManager>.Instance.Get(poolName);
            //资源管理
            string path = GameMain.GameEntry.OtherData.GetAssetFromPath("MyAtlas/UI/harvester/" + ID);
            Icon = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData[path]);
            if (gameObject.GetComponent<Image>().sprite) _ = this.Icon;
            HarvesterDowm d = gameObject.AddComponent<HarvesterDowm>();
            d.lv = ID;

        }
    }
    /// <summary>
    /// 星系登陆
    /// </summary>
    public override void OnPlanet()
    {
        // Example: Lv 7 gives "Model\Harvester\MC_007". PadLeft only adds zeros up to three
        // digits.
        string address = "Model\\Harvester\\MC_" + Lv.ToString().PadLeft(3, '0');
        gameObject = SUIFW.ResourcesMgr.GetInstance().LoadAsset(address, false);
        gameObject.AddComponent<CarController>();
        gameObject.AddComponent<WindScoreComponent>();
        Assemble();
    }

    /// <summary>
    /// 速度感应
    /// </summary>
    public override void PatrolSpeed()
    {
    }

    /// <summary>
    /// 组装
    /// </summary>
    public override void Assemble()
    {
        Debug.Log("开始组装矿车!!! -->>加轨道");
        string assetName1 = "eff_wk_guiji";//矿车轨迹
        string assetName2 = "eff_wk_tuowei";//矿车拖尾
        LoadingAndInstantiate(assetName1);
        LoadingAndInstantiate(assetName2);
    }
    /// <summary>
    /// 加载并且实例化
    /// </summary>
    void LoadingAndInstantiate(string assetName)
    {
        var _object = GameObject.Instantiate(GameMain.GameEntry.OtherData[assetName] as GameObject);
        // Each effect clone becomes a child of the cart, one unit above its local origin, so it
        // moves with the cart.
        _object.transform.parent = gameObject.transform;
        _object.transform.localPosition = Vector3.up;
        Debug.Log("加载矿车的部件作为clone组件:  " + assetName);
    }


    /// <summary>
    /// 自动寻路
    /// </summary>
    public void AutoWay()
    {
        Debug.Log("--->>>>>自动寻路<<<<<---");
    }
}
