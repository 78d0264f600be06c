/*
 * Serves as the scene entry point. Awake keeps the first instance as Ins. Start creates the
 * GameControl object, opens the main UI form, finds the 3D camera, loads the planet root, sets the
 * camera's culling mask and applies the saved mute settings. It also listens for UI sound events
 * and plays them, optionally only while the main screen is showing.
 */
using UnityEngine;
using UnityEngine.UI;
using SUIFW;
public class ProjectEnter : MonoBehaviour
{
    public Transform modelRoot;
    public Camera camera3D;
    public static ProjectEnter Ins
    {
        get; private set;
    }

    private LayerMask m_LayerMask;

    void Awake()
    {
        // A later instance leaves Ins pointing at the first one.
        if (Ins == null)
        {
            Ins = this;
        }

    }
    private void Start()
    {
        //用来绑定updateManager的 统一化管理组件
        GameObject go = new GameObject() { name = "GameControl" };
        GameControl gm = go.AddComponent<GameControl>();

        //形成UI框架的 主要的代码 程序入口
        //必须先把Mainform 放在栈中保证他的卸载是 最后一个。
        UIManager.GetInstance().ShowUIForms("MainUIForm");

        try
        {
            camera3D = Helper.FindTheChildNode(modelRoot.gameObject, "3DCamera").GetComponent<Camera>();
        }
        catch
        {
            Debug.LogError("!!!!!!----->>>>>>>>>>场景中找不到 3DCamera这个摄像机------>>>!!!!!!");
        }

        InitMarModelLoading();
        // This bitmask becomes the camera's culling mask, so the 3D camera renders only the layers
        // whose bits are set.
        m_LayerMask.value = 1537;
        camera3D.cullingMask = m_LayerMask;
        
        SoundMonitor();
        // The saved music and sound choice mutes its group from the start, as SetUIForm does.
        GameMain.SoundExtension.Mute(GameMain.GameEntry.Sound, "Music", ArchiveManager.Music == 0);
        GameMain.SoundExtension.Mute(GameMain.GameEntry.Sound, "UISound", ArchiveManager.Sound == 0);
    }

    /// <summary>
    /// 增加对音效的监听
    /// </summary>
    void SoundMonitor()
    {
        EventMgr.Ins.AddEventListener(EventID.EID_UISound, PlayUISound);
    }

    private void PlayUISound(CoreEvent evt)
    {
        // Param 0 is the sound id. With a single param the sound always plays, as with sound 10008
        // sent by TechnologySystem.
        int soundId = (int)evt.EventParam[0];
        if (evt.EventParam.Length == 1)
        {
            GameMain.SoundExtension.PlayUISound(GameMain.GameEntry.Sound, soundId);
        }
        else if ((bool)evt.EventParam[1])
        {
            if (CurrentIsMain())
            {
                Debug.Log("-->>>当前是在主界面");
                GameMain.SoundExtension.PlayUISound(GameMain.GameEntry.Sound, soundId);
            }
            else
            {
                Debug.Log("!!!当前是不在主界面");
                if ((int)evt.EventParam[0] == 10004)
                {
                    Debug.Log(string.Format("不播放音效{0}", 10004));
                }
            }
        }
    }


    private void InitMarModelLoading()
    {
        GameObject marModelRoot = ResourcesMgr.GetInstance().LoadAsset("MarModel", true);
        marModelRoot.transform.SetParent(modelRoot);
        marModelRoot.transform.localPosition = Vector3.zero;
    }

	// Update is called once per frame
	void Update () {
		
	}
    public bool CurrentIsMain()
    {
        // The main screen means an empty UI form stack, exactly one shown form and not being in
        // the boss scene.
        if ((UIManager.GetInstance().ShowCurrentStackUIFormsCount() == 0) &&
            (UIManager.GetInstance().ShowCurrentUIFormsCount() == 1) &&
            (!GameMain.PlayerController.InBossScene))
        {
            return true;
        }
        return false;
    }
    void OnDestroy()
    {
        EventMgr.Ins.RemoveEventListener(EventID.EID_UISound, PlayUISound);
    }
}
