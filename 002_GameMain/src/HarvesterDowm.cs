using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 绑在收割车图标上的组件
/// 相当于每个收割车的一个标识符 
/// </summary>
public class HarvesterDowm : MonoBehaviour {


    /// <summary>
    /// 收割车的级数
    /// </summary>
    public int lv;

    /// <summary>
    /// location is set to the list count after adding, so it is 1-based, unlike the 0-based name
    /// suffix "car" + index.
    /// </summary>
    public int location;
    public int id = -1;


    // Use this for initialization
    void Start ()
    {
        UtilsUGUI.SetScollViewItemOnClick(this.gameObject, DowmClick);
    }	

	public void  DowmClick(GameObject go)
    {   //先判断是否可上车有空位
        // Does nothing when no parking slot is free.
        if (Singleton<HarvesterManager>.Instance.FindPos() == -1)
        {
            
            return;
        }
        //显示在最上层
        GetComponent<Button>().enabled = false;
        // The Canvas is added here and removed again in UpTramcar; a second tap while the Button
        // is disabled cannot add a duplicate.
        Canvas canvas = this.gameObject.AddComponent<Canvas>();
        //设置排序
        canvas.overrideSorting = true;   
        canvas.sortingOrder = 1;
        //助手缩小
        this.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        // FindPos is called again and returns the same slot, since nothing changed in between.
        Singleton<HarvesterManager>.Instance.Reset(this.gameObject, Singleton<HarvesterManager>.Instance.FindPos());
        // A slot car again: the save and the slot lookups know it by its slot name.
        this.gameObject.name = "harvester(Clone)";
        MainUIForm.Current.UpdateTramcarCount();      
        // Core event 1 carries the old location and the object so listeners can free the deploy
        // slot.
        EventMgr.Ins.DispatchCoreEvent(EventID.EID_DestroyHarvester, new object[] { location,transform.gameObject});

        if (transform.Find("CarLevelLabel") != null)
            Destroy(transform.Find("CarLevelLabel").gameObject);

        //更新收入
        MainUIForm.Current.Revenue(GameControl.Instance.cars[lv - 1].Income,
            Unit2String.UType(GameControl.Instance.cars[lv - 1].IncomeUnit), true);
	}
}
