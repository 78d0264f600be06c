/*
 * Shows floating income text for the object it sits on. Awake finds the canvas and camera, loads
 * the text prefab and subscribes to the income event that CarController raises; OnDestroy
 * unsubscribes. Each matching event spawns text under "WindScoreParent" at this object's position
 * with WindScore attached, then requests a UI sound.
 */
using UnityEngine;
using DG.Tweening;
using System;

/// <summary>
/// 资源飘字组件
/// </summary>
public class WindScoreComponent : MonoBehaviour
{
    public GameObject Coinprefabs;//生成的对象
    public Vector3 offset;
    public Transform canvasTransform;//Canvas父目录
    public float moveSpeed;
    public Camera camera;

    void Awake()
    {
        canvasTransform = GameObject.FindGameObjectWithTag("_TagCanvas").transform;
        camera = ProjectEnter.Ins.camera3D;
        //添加事件监听 - 金币飘字
        EventMgr.Ins.AddEventListener(EventID.EID_IncomeWindScore, this.WindScore);
        Coinprefabs = GameMain.GameEntry.OtherData["WindScoreText"] as GameObject;//加载飘字预制体
    }

    //加钱
    private void WindScore(CoreEvent evt)
    {
        string productEfficiency = evt.EventParam[0].ToString();
        GameObject obj = (GameObject)evt.EventParam[1];
        GameObject coinObj = null;
        // Every component gets every income event, so only the one on the object named in the
        // event reacts.
        if (obj != this.gameObject)
            return;
        coinObj = Instantiate(Coinprefabs);
        coinObj.transform.SetParent(GameObject.Find("WindScoreParent").transform);
        coinObj.AddComponent<WindScore>();//添加飘字脚本
        coinObj.transform.position = this.transform.position;//位置为自身
        // While the super mine is on, the income string is added to its running total whether the
        // text shows a diamond or coins.
        if (GameMain.GameEntry.OtherData.EnableSuperMine) 
            GameMain.GameEntry.OtherData.CurrentSuperMineIncome = CalculatorUtil.Addtion(GameMain.GameEntry.OtherData.CurrentSuperMineIncome, productEfficiency);

        if (GameMain.GameEntry.OtherData.EnableSuperMine)
        {
            // A 3% roll shows one diamond instead of coins and adds it to ArchiveManager.Diamonds
            // and the super mine diamond count. For example, about 3 of every 100 payouts show a
            // diamond.
            if (UnityEngine.Random.value <= 0.03f)//概率触发钻石
            {
                coinObj.transform.Find("DiamondIcon").gameObject.SetActive(true);
                coinObj.GetComponent<TextMesh>().text = 1.ToString();
                ArchiveManager.Diamonds++;
                GameMain.GameEntry.OtherData.SuperMineDiamondIncomeCount++;
            }
            else //激活金币
            {
                coinObj.transform.Find("CoinIcon").gameObject.SetActive(true);

                coinObj.GetComponent<TextMesh>().text = Unit2String.StringToUnit(productEfficiency, false);
            }
        }
        else//激活金币
        {

            coinObj.transform.Find("CoinIcon").gameObject.SetActive(true);

            coinObj.GetComponent<TextMesh>().text = Unit2String.StringToUnit(productEfficiency, false);
        }

        //使用EventMgr事件分发统一通知矿车增加了资源

        EventMgr.Ins.DispatchCoreEvent(EventID.EID_UISound, new object[] { 10004, true });

    }



    private string SetTextColor(string context)
    {
        return null;
    }
    void Update()
    {
    }

    void OnDestroy()
    {
        //移除事件监听
        EventMgr.Ins.RemoveEventListener(EventID.EID_IncomeWindScore, this.WindScore);
    }
}
