/*
 * Lets the player drag a car out of parking slot id and decides where it lands on release. Pointer
 * down lifts the slot's car onto the shared fuse layer with its own sorting order, and drag moves
 * it to the pointer. Pointer up either sells it over the trash, merges it with an equal-level car,
 * moves it into an empty slot, sends it up the tramcar, or puts it back. The harvester field
 * carries the lifted car between these three callbacks, and carPosList[id] is set to 1 during the
 * drag and back to 0 on release.
 */
using UnityEngine;
using System.Collections;
using System;
using GameFramework;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

public class FuseCtrl : MonoBehaviour
{
    public int id;
    /// <summary>
    /// The car lifted by the last pointer down; drag and the placing logic of pointer up act only
    /// while it is set.
    /// </summary>
    GameObject harvester;
    Vector3 uguiPos;
    RectTransform rt;
    Canvas canvas;
    Camera _camera;

    /// <summary>
    /// Setting false while enabled turns it off and schedules DelayExcute, which turns it back on
    /// one second later; setting true does nothing.
    /// </summary>
    public bool IsEnable
    {
        get
        {
            return m_isEnable;
        }
        set
        {
            if (!value && m_isEnable)
            {
                m_isEnable = value;
                Invoke("DelayExcute", 1f);
            }

        }
    }

    private void DelayExcute()
    {
        m_isEnable = true;
    }

	// Use this for initialization
	void Start ()
	{
	    // Both objects are looked up by name, so the main UI form and the UI camera must exist
	    // when Start runs.
	    rt = GameObject.Find("MainUIForm(Clone)").GetComponent<RectTransform>();
	    _camera = GameObject.Find("UICamera").GetComponent<Camera>();
		UtilsUGUI.SetOnDrag(gameObject, delegate(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
	    {
	        if (harvester != null)
	        {
	            GameControl.Instance.carPosList[id] = 1;
	            Vector3 pos;
	            // On phones the first touch is followed, elsewhere the mouse.
	            if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
	                pos = Input.GetTouch (0).position;
	            else
	            {
	                pos = Input.mousePosition;
	            }
	            
				// Maps the screen point onto the plane of the main UI rect as seen by the UI
				// camera; if that fails, the car stays where it was.
				if(RectTransformUtility.ScreenPointToWorldPointInRectangle(rt,pos,_camera,out uguiPos))
				{
					harvester.transform.position = uguiPos;
				}
	        }
	    });
		UtilsUGUI.SetOnPointDown(gameObject, delegate (GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
		{
	        // A car can be lifted only when the slot has exactly carIndex + 1 children, the car
	        // being the one at carIndex, and its name contains harvester or car.
	        if (MainUIForm.Current.fuseList [id].childCount == GameControl.Instance.carIndex + 1)
		    {
				if (MainUIForm.Current.fuseList [id].GetChild(GameControl.Instance.carIndex).gameObject.name.Contains("harvester")|| MainUIForm.Current.fuseList [id].GetChild(GameControl.Instance.carIndex).gameObject.name.Contains("car") )
		        {
                    MainUIForm.Current.trashEff.SetActive(false);
					MainUIForm.Current.trash.SetActive(true);
					harvester = MainUIForm.Current.fuseList [id].GetChild(GameControl.Instance.carIndex).gameObject;

					canvas = harvester.GetComponent<Canvas> ();
					if (null == canvas) 
					{
						canvas = harvester.AddComponent<Canvas> ();
					}
					if (null != canvas) {
						canvas.overrideSorting = true;
						// Override sorting draws the car above the form, e.g. orderInLayer 3 gives
						// order 35; it is switched off again on a release away from the trash.
						canvas.sortingOrder = MainUIForm.Current.orderInLayer * 10 + 5;
					}

		            if (harvester != null)
                    {
                        if (harvester.GetComponent<HarvesterDowm>() != null)
                        {
                            MainUIForm.Current.EffTiShi(harvester.GetComponent<HarvesterDowm>().lv, id);
                        }
                        else
                        {
                            Debug.LogError("有Bug harvester.GetComponent<HarvesterDowm>() == null");
                        }
                            
                        // Reparenting to the fuse layer frees the car from its slot; Reset, Fuse
                        // or UpTramcar later decide where it ends up.
                        harvester.transform.SetParent(MainUIForm.Current.fuse.transform);
                    }
                    else
                    {
                        Debug.LogError("有Bug harvester == null");
                    }
		        }
		    }
		});
	    UtilsUGUI.SetOnPointUp(gameObject, delegate(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
		{
			// Any exception during release is logged instead of escaping the pointer handler.
			try
	        {
	            MainUIForm.Current.trash.SetActive(false);
	            // Only the topmost hovered object counts, and its name must be exactly Trash.
	            if (eventData.hovered.Count > 0 && eventData.hovered[0].name.Equals("Trash"))
	            {
	                print("OnPointerUp" + eventData.hovered[0].name);
	                if (harvester != null && harvester.GetComponent<HarvesterDowm>() != null)
	                    TimePropManager.Instance.RemoveCar(harvester.GetComponent<HarvesterDowm>().lv);
	                MainUIForm.Current.trashEff.SetActive(true);
	                if (harvester != null)
	                {
	                    Destroy(harvester);
	                }
	                MainUIForm.Current.lvList[id].SetActive(false);
	                GameControl.Instance.carPosList[id] = 0;

	                MainUIForm.Current.EffTiShiAllClose();
	                //出售矿车后给金币
	                MainUIForm.Current.TrashAddCoin(GameControl.Instance.cars[harvester.GetComponent<HarvesterDowm>().lv-1].Price);
                    BoxControl.Instance.GiveBox();
					return;
	            }
				if (null != canvas) {
					canvas.overrideSorting = false;
				}

	            if (harvester != null)
	            {
	                GameControl.Instance.carPosList[id] = 0;
	                MainUIForm.Current.UpdateParkingInfo(id, false);
	                // IsCanDowm gives the index of the slot under the car, or -1.
	                int res = IsCanDowm();
	                if (res != -1)
	                {
	                    HarvesterDowm[] cars = MainUIForm.Current.fuseList[res].GetComponentsInChildren<HarvesterDowm>();
	                    // A slot holding any child whose name contains Box takes no car, and the
	                    // car goes back to its own slot.
	                    bool isCan = true;
	                    for (int i = 0; i < MainUIForm.Current.fuseList[res].transform.childCount; i++)
	                    {
	                        if (MainUIForm.Current.fuseList[res].transform.GetChild(i).name.Contains("Box"))
	                        {
	                            isCan = false;
	                        }
	                    }
	                    if (isCan)
	                    {
	                        //有车可以合成
	                        if (cars != null && cars.Length > 0)
	                        {
	                            // Only the first car found in the target slot is compared, and
	                            // equal levels merge. The target slot stays locked for one second,
	                            // which also keeps IsCanDowm from choosing it.
	                            if (harvester.GetComponent<HarvesterDowm>().lv == cars[0].lv)
	                            {

	                                //合成新模型
	                                //创建矿车模型
	                                MainUIForm.Current.lockList[res].SetActive(true);
	                                StartCoroutine(DelayUnlock(res));
	                                HarvesterManager.Instance.Fuse(harvester, res, id);
	                                BoxControl.Instance.GiveBox();
	                                TaskManager.Instance.Synthesis();
	                            }
	                            else
	                            {
	                                HarvesterManager.Instance.Reset(harvester, id);

	                            }
	                        }
                            else // 目标位置没有车，直接放入
                            {
                                HarvesterManager.Instance.Reset(harvester, res);
                            }
	                    }
	                    else
	                    {
	                        HarvesterManager.Instance.Reset(harvester, id);
	                    }
	                }
	                else
	                {
	                    // Goes out only when dropped at or above sendOutHeight and HarvesterManager
	                    // allows it.
	                    if (!((harvester.transform.localPosition.y < sendOutHeight)||(!HarvesterManager.CanUp())))
	                    {
	                        // During a guide step other than dragging to the mine, the car is put
	                        // back even when it could go up.
	                        if (GuideManager.instance.IsGuiding && GuideManager.instance.GetCurGuideType() != GuideType.HandleType.DragToMine)
	                        {
	                            //此时引导不能上缆车
	                            HarvesterManager.Instance.Reset(harvester, id);
	                        }
	                        else
	                        {
	                            HarvesterManager.Instance.UpTramcar(harvester, id);
	                            BoxControl.Instance.GiveBox();
	                        }
	                    }
	                    else
	                    {
	                        HarvesterManager.Instance.Reset(harvester, id);
	                        // The tip is shown only when HarvesterManager refuses, not when the
	                        // car was merely dropped too low.
	                        if (!HarvesterManager.CanUp()) { GameTipUIForm.Instance.ShowTip(Singleton<BaseSystem>.Instance.TipSettingList[1].type, Singleton<BaseSystem>.Instance.TipSettingList[1].display); }
	                    }
	                }
	                // Clearing the field stops later drags from moving a car that has already been
	                // placed.
	                harvester = null;
	            }
	            MainUIForm.Current.EffTiShiAllClose();
            }
        	catch(Exception e)
        	{
            	Debug.LogError("矿车拖拽发生异常："+e.Message);
        	}
		});
	}

    /// <summary>
    /// Yields one frame at a time until the lock of slot index is hidden.
    /// </summary>
    public IEnumerator TestTime(int index)
    {
        var sartTime = Time.time;
        while (MainUIForm.Current.lockList[index].activeSelf == true)
        {
            yield return 0;
        }
    }

    /// <summary>
    /// Hides the lock of slot index one second after a merge started.
    /// </summary>
    public IEnumerator DelayUnlock(int index)
    {
        yield return new WaitForSeconds(1f);
        MainUIForm.Current.lockList[index].SetActive(false);
    }

    /// <summary>
    /// Returns the first slot, in list order, whose local position lies within offset of the car's
    /// on both axes and whose lock is hidden. E.g. with offset 50, a slot at (100, 200) accepts a
    /// car at (140, 170). While a guide runs, a match other than the guide's target returns -1
    /// without trying further slots.
    /// </summary>
    int IsCanDowm()
    {
        for (int j = 0; j < MainUIForm.Current.fuseList.Count; j++)
        {
            if (harvester.transform.localPosition.x >= MainUIForm.Current.fuseList[j].localPosition.x - offset && harvester.transform.localPosition.x <= MainUIForm.Current.fuseList[j].localPosition.x + offset &&
                    harvester.transform.localPosition.y >= MainUIForm.Current.fuseList[j].localPosition.y - offset && harvester.transform.localPosition.y <= MainUIForm.Current.fuseList[j].localPosition.y + offset && !MainUIForm.Current.lockList[j].activeInHierarchy)
            {
                if (GuideManager.instance.IsGuiding && MainUIForm.Current.fuseList[j].gameObject != GuideManager.instance.guildingGo2)
                {
                    return -1;
                }
                return j;
            }
        }
        return -1;
    }
    /// <summary>
    /// Half the side of the square drop zone around each slot, in local units.
    /// </summary>
    int offset = 50;
    /// <summary>
    /// Lowest local y at which a released car that is over no slot may go up the tramcar.
    /// </summary>
    int sendOutHeight = 300;



    
    /// <summary>
    /// Backing field of IsEnable; starts true.
    /// </summary>
    private bool m_isEnable = true;
}
