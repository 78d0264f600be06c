/*
 * Sets up the 3D planet scene. On Awake it registers itself as Ins, loads the planet model chosen
 * by scene name, parents the model under this object and subscribes to harvester destruction.
 * GenerateHarClone attaches harvesters to the planet and records them in harvesterGoLists.
 * DestroyHarvester removes a harvester by its 1-based id and renumbers the remaining
 * HarvesterManager entries. The listener added in Awake is removed again in OnDestroy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

//-->> 3D 模块总控
public class MarModController : MonoBehaviour
{
    public static MarModController Ins;
    //-->>MarModel.cs 当中要传递过来的模型
    [HideInInspector]
    public GameObject starMod;

    /// <summary>
    /// Local position on the planet model at which every new harvester is placed.
    /// </summary>
    public readonly Vector3 _PosHarvester = new Vector3(1.2f, 1.8f, -0.9f);

    private string modelPath;

    public bool isEditorMode;

    public Vector3 _AISite0;

    public Vector3 _AISite1;

    public string marModName = "Planet";

    public Canvas canvasTran;

    public GameObject supMineEffect;

    public List<GameObject> harvesterGoLists = new List<GameObject>();

    // Use this for initialization
    void Awake()
    {
        Ins = this;

        Scene scene = SceneManager.GetActiveScene();
        // A scene named "MarEditor" selects the editor model; any other scene loads the game
        // model.
        isEditorMode = scene.name == "MarEditor" ? true : false;

        modelPath = isEditorMode ? "Model\\Planet\\secen_star_101" : "Model\\Planet\\secen_star_001";
        Debug.Log(modelPath);

        // GenerateHarClone uses starMod as the parent of every harvester, so harvesters can only
        // be generated after this Awake has run.
        starMod = SUIFW.ResourcesMgr.GetInstance().LoadAsset(modelPath, true);
        starMod.transform.localRotation = Quaternion.identity;
        starMod.transform.SetParent(transform);
        starMod.transform.localPosition = Vector3.zero;
        starMod.name = marModName;

        // Sequence 1 matches a case with no action, so no component is added here.
        InjectCSharpComponent(starMod, 1);
        Notification();

    }
    /// <summary>
    /// 通知
    /// </summary>
    private void Notification()
    {
        EventMgr.Ins.AddEventListener(EventID.EID_DestroyHarvester, DestroyHarvester);
    }
    private void InjectCSharpComponent(GameObject go, int sequence)
    {
        switch (sequence)
        {
            case 1:
                break;
            case 2:
                // Sequence 2 is the only case that adds a component.
                go.AddComponent<MoveOnSphere>();
                break;
            case 3:
                break;

            default:
                break;
        }
    }
    private void AppendCollider()
    {
        // Adds a SphereCollider to the child named marModName when this object has children, then
        // sets that child's collider radius to 3.
        if (transform.childCount != 0)
        {
            Helper.AddChildNodeCompnent<SphereCollider>(gameObject, marModName);
        }
        Helper.FindTheChildNode(gameObject, marModName).GetComponent<SphereCollider>().radius = 3;
    }
    /// <summary>
    /// 生成矿车
    /// </summary>
    /// <param name="harvester"></param>
    public void GenerateHarClone(Harvester harvester)
    {
        harvester.OnPlanet();
        // Parenting to the planet first makes the fixed position and tilt below relative to the
        // planet.
        harvester.gameObject.transform.parent = starMod.transform;
        harvester.gameObject.transform.localPosition = _PosHarvester;
        harvester.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(-20f, 2.5f, -28f));
        harvesterGoLists.Add(harvester.gameObject);
        //把收采车传给它身上的CarController组件
        CarController carController = harvester.gameObject.GetComponent<CarController>();
        if (carController != null)
        {
            carController.MyHarvester = harvester;
        }

    }

    /// <summary>
    /// 销毁矿车同时也销毁挖矿机
    /// </summary>
    /// <param name="coreEvent"></param>
    public void DestroyHarvester(CoreEvent coreEvent)
    {
        // Param 0 is the 1-based harvester id and param 1 is the GameObject to drop from
        // HarvesterManager; for example, id 2 selects harvesterGoLists[1].
        int harvesterIndex = (int)coreEvent.EventParam[0];
        harvesterIndex -= 1;
        GameObject go = harvesterGoLists[harvesterIndex];

        if (go)
        {
            go = harvesterGoLists[harvesterIndex];
            Destroy(go);
            // Removing the entry shifts every later entry down one place.
            harvesterGoLists.Remove(go);
        }

        HarvesterManager.Instance.harvesterLists.Remove((GameObject)coreEvent.EventParam[1]);
        List<GameObject> harvesters = HarvesterManager.Instance.harvesterLists;
        // Renumbers locations 1 to n in list order; with three harvesters left, they become 1, 2
        // and 3.
        for (int i = 0; i < harvesters.Count; i++)
        {
            harvesters[i].GetComponent<HarvesterDowm>().location = i + 1;
        }
    }

    /// <summary>
    /// 超级矿驱干的特效
    /// </summary> 
    public void SetSupMineEffect(bool isShow)
    {
    }
    void OnDestroy()
    {
        // Clearing the list and unsubscribing stop later events from reaching this destroyed
        // instance.
        harvesterGoLists.Clear();
        EventMgr.Ins.RemoveEventListener(EventID.EID_DestroyHarvester, DestroyHarvester);
    }

}
