// The Player's scenes: the launcher scene, the main scene and the boss scenes, built as their Unity scene files would hold them
// (the project ships no scene files; these hold only what the code finds).
using System;
using System.Linq;
using GameMain;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace Player
{
    public static class Scenes
    {
        /// <summary>
        /// The folder standing in for the resource update server, or null: the launcher then runs in editor
        /// resource mode, as without a server.
        /// </summary>
        public static string UpdateServer;

        /// <summary>
        /// Registers the builders of the scenes in build order: the launcher is scene 0 (GameEntry.Shutdown
        /// loads it again), the main scene is the one the code loads by name.
        /// </summary>
        public static void Register()
        {
            EngineHost.RegisterScene("Launcher", BuildLauncher);
            EngineHost.RegisterScene(ProcedurePreload.MainSceneName, BuildMain);
            EngineHost.RegisterScene("Boss_0", () => BuildBoss(GameWinUIForm.BossType.One, 2, "Boss_0"));
            EngineHost.RegisterScene("Boss_1", () => BuildBoss(GameWinUIForm.BossType.Two, 3, "Boss_1"));
            EngineHost.RegisterScene("Boss_2", () => BuildBoss(GameWinUIForm.BossType.Three, 4, "Boss_2"));
        }

        /// <summary>
        /// The launcher scene: the framework root "GameFramework" with the framework components, the
        /// project's components and GameEntry, plus the launcher UI. Built inactive and then activated,
        /// so that every Awake runs once the whole scene is there, as in a loaded scene.
        /// </summary>
        public static void BuildLauncher()
        {
            GameObject root = new GameObject("GameFramework");
            root.SetActive(false);
            Add<BaseComponent>(root, "Base").EditorResourceMode = UpdateServer == null;
            Add<EventComponent>(root, "Event");
            ProcedureComponent procedure = Add<ProcedureComponent>(root, "Procedure");
            procedure.AvailableProcedureTypeNames = typeof(GameMain.ProcedureBase).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(GameMain.ProcedureBase)) && !t.IsAbstract)
                .Select(t => t.FullName).ToArray();
            procedure.EntranceProcedureTypeName = typeof(ProcedureSplash).FullName;
            Add<ResourceComponent>(root, "Resource").UpdatePrefixUri = UpdateServer;
            Add<SoundComponent>(root, "Sound");
            Add<EntityComponent>(root, "Entity");
            Add<DataTableComponent>(root, "DataTable");
            GameObject custom = new GameObject("Customs");
            custom.transform.SetParent(root.transform);
            Add<OtherFrameWorkDataComponent>(custom, "OtherData");
            Add<HotFixComponent>(custom, "HotFix").Mode = HotFixMode.Release;
            Add<AdmobComponent>(custom, "Admob");
            Add<GoogleAdmobComponent>(custom, "GoogleAdmob");
            Add<FaceBookComponent>(custom, "FaceBook");
            Add<AppsFlyerComponent>(custom, "AppsFlyer");
            Add<TapDBComponent>(custom, "TapDB");
            Add<IAPComponent>(custom, "IAP");
            Add<LocalPushComponent>(custom, "LocalPush");
            Add<ILRuntimeComponent>(custom, "ILRuntime");
            root.AddComponent<GameEntry>();
            UnityEngine.Object.DontDestroyOnLoad(root);

            // The editor tool that writes the asset name lists when one of its toggles is set; its paths are
            // relative to where the Player runs (002_GameMain, as Unity's editor). The project holds no shaders.
            CreateAssetsNameFile names = Add<CreateAssetsNameFile>(root, "CreateAssetsNameFile");
            names.m_uiSpritePath = "Assets/Resources";
            names.m_entitiesPath = "Assets/Resources/Entities";
            names.m_entitiesListPath = "Assets/Resources/Configs/EntitiesSets.txt";
            names.m_uiFormPath = "Assets/Resources/UIForms";
            names.m_uiFormListPath = "Assets/Resources/Configs/UIFormSets.txt";
            names.m_shaderPath = "Assets/Resources/Materials";
            names.m_shaderListPath = "Assets/Resources/Configs/ShaderSets.txt";

            GameObject ui = new GameObject("LauncherUI");
            ui.transform.SetParent(root.transform);
            foreach (string form in new[] { "PreloadResourcesUIForm", "UpdateResourcesUIForm", "MessageBoxUIForm" })
            {
                GameObject view = Resources.Load<GameObject>("UIForms/" + form);
                if (view != null)
                {
                    GameObject.Instantiate(view, ui.transform).name = form;
                }
            }
            root.SetActive(true);
        }

        /// <summary>
        /// The main scene: ProjectEnter with its model root holding the "3DCamera" (the scene's main camera), and the
        /// 3D UI camera under the root that the forms' 3D previews are moved to.
        /// </summary>
        public static void BuildMain()
        {
            GameObject modelRoot = new GameObject("ModelRoot");
            GameObject camera3D = new GameObject("3DCamera");
            camera3D.transform.SetParent(modelRoot.transform);
            camera3D.tag = "MainCamera";
            camera3D.AddComponent<Camera>();
            GameObject uiRoot = new GameObject("UIRoot3D");
            GameObject uiCamera = new GameObject("3DUICamera");
            uiCamera.transform.SetParent(uiRoot.transform);
            uiCamera.tag = "_3DUICamera";
            uiCamera.AddComponent<Camera>();
            GameObject enter = new GameObject("ProjectEnter");
            enter.SetActive(false);
            enter.AddComponent<ProjectEnter>().modelRoot = modelRoot.transform;
            enter.SetActive(true);
        }

        /// <summary>
        /// A boss scene (loaded additively over the main scene): its camera, the battle UI made from its view,
        /// and the PlayerController of that boss. The boss and its weapons are left out: their fight needs a
        /// physics engine, which the stand-in does not have.
        /// </summary>
        public static void BuildBoss(GameWinUIForm.BossType boss, int index, string name)
        {
            GameObject camera = new GameObject("BossCamera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraMove>();
            GameObject ui = GameObject.Instantiate(Resources.Load<GameObject>("UIForms/BossBattleUIForm"));
            ui.name = "BossBattleUIForm";
            GameObject player = new GameObject("Player");
            player.SetActive(false);
            PlayerController controller = player.AddComponent<PlayerController>();
            controller.m_bossType = boss;
            controller.SceneIndex = index;
            controller.SceneName = name;
            controller.m_txtShellCount = ui.transform.Find("Panel/Shell/Text").GetComponent<UnityEngine.UI.Text>();
            player.SetActive(true);
        }

        private static T Add<T>(GameObject root, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(root.transform);
            return go.AddComponent<T>();
        }
    }
}
