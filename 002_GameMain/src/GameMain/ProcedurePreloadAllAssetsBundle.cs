/*
 * Preloads hot-fix code and assets as one state of the game framework's procedure state machine.
 * OnEnter resets the shared counters and flags, builds a success/failure callback pair for each
 * asset kind, and requests the hot-fix DLL, plus its PDB in Debug mode. The success handlers count
 * the load and store the asset in GameEntry.OtherData.TotalResourcesDict. For list files, they
 * read one name per line and request the named assets with a callback pair, so loading fans out
 * from lists to assets. Once the assembly is loaded and started, IsLoadHotFixDLL is set, and
 * OnUpdate moves to ProcedurePreload when ContinuePreload is also true.
 */
using System.Collections.Generic;
using GameFramework.Event;
using GameFramework.Localization;
using GameFramework.Resource;
using UnityEngine;
using UnityEngine.SceneManagement;
using GameFramework.Fsm;
using GameFramework.Procedure;

namespace GameMain
{
    /// <summary>
    /// Static counters and flags are shared by every instance, while the name lists and callback
    /// fields belong to the instance the state machine holds.
    /// </summary>
    public class ProcedurePreloadAllAssetsBundle : ProcedureBase
    {
        public override bool UseNativeDialog => false;

        /// <summary>
        /// Static divisor of every progress update in this class, written here only in OnEnter, so
        /// the ratio it yields is tiny: e.g. 10 successes / int.MaxValue (2147483647) ≈
        /// 0.0000000047.
        /// </summary>
        public static int NeedLoadResourcesCount; //总共需要加载的资源数量

        //HotFix.DLL资源表中的数据，在此资源表中的资源需要加载
        public List<string> TotalConfigSetsList { get; private set; } = new List<string>();

        /// <summary>
        /// Names read from UIFormSets.txt in file order, with duplicates dropped and logged; a
        /// loaded prefab goes into UIFormsDict only if its key is in this list. Like the other name
        /// lists, it is created once per instance and not cleared by OnEnter.
        /// </summary>
        public List<string> UIFormNameList { get; private set; } = new List<string>();

        /// <summary>
        /// Names read from EntitiesSets.txt; a prefab arriving through the entity callback pair
        /// goes into EntitiesDict only if its key is listed here.
        /// </summary>
        public List<string> EntitiesNameList { get; private set; } = new List<string>();

        /// <summary>
        /// Names read from ShaderSets.txt; each becomes a request for
        /// Assets/GameMain/Shaders/&lt;name&gt;.shader and gates entry into ShaderDict.
        /// </summary>
        public List<string> ShaderList { get; private set; } = new List<string>();

        /// <summary>
        /// Folder names read from TotalList.txt; for each name N, the file AllUISprites/N/N.txt is
        /// requested.
        /// </summary>
        public List<string> UISpriteList { get; private set; } = new List<string>();

        /// <summary>
        /// List names gathered from all the per-folder .txt files; each names a file under
        /// Assets/GameMain/Configs/UISpriteList, and a list file is parsed only if its key is in
        /// here.
        /// </summary>
        public List<string> UISpriteAssetsListName { get; private set; } = new List<string>();

        /// <summary>
        /// Sprite names gathered from every list file, in the order the lists arrive; a sprite is
        /// added to UISpriteDict only if its key is in here.
        /// </summary>
        public List<string> UISpriteAssetsName { get; private set; } = new List<string>();

        /// <summary>
        /// Numerator of the progress ratio. The first statement of every success handler increments
        /// it before any check, so list files, null assets and duplicates all count, while failures
        /// never do.
        /// </summary>
        public static int CurrentLoadResourcesCount
        {
            get; private set;
        }    //当前加载结果为成功状态的资源数量

        public int NeedLoadAssetsCount
        {
            get;
            private set;
        }
        /// <summary>
        /// Incremented right before each LoadAsset call in this class, so it counts requests issued
        /// whether they later succeed or fail; OnEnter resets CurrentLoadResourcesCount but not
        /// this counter.
        /// </summary>
        public static int AllPreloadResourcesCount; //已经开始加载的资源数量

        /// <summary>
        /// OnUpdate does nothing until this is true; in this class only OnEnter writes it, setting
        /// it to false.
        /// </summary>
        public static bool ContinuePreload;
        /// <summary>
        /// Callback pairs built in OnEnter; the pair a request is issued with decides which
        /// handler, and so which dictionary, receives the asset, whatever folder the asset came
        /// from.
        /// </summary>
        GameFramework.Resource.LoadAssetCallbacks m_loadHotFixDLLAssetsCallback;
        GameFramework.Resource.LoadAssetCallbacks m_loadHotFixPDBAssetsCallback;
        GameFramework.Resource.LoadAssetCallbacks m_loadTotalConfigSetsAssetsCallBack;
        GameFramework.Resource.LoadAssetCallbacks m_loadConfigAssetsCallBack;
        GameFramework.Resource.LoadAssetCallbacks m_loadEntitiesAssetsCallBack;
        GameFramework.Resource.LoadAssetCallbacks m_loadUIAssetsCallBack;
        GameFramework.Resource.LoadAssetCallbacks m_loadShaderAssetsCallBack;
        GameFramework.Resource.LoadAssetCallbacks m_loadTotalUISpriteListAssetsCallBack;
        GameFramework.Resource.LoadAssetCallbacks m_loadUISpriteListAssetsCallBack;
        GameFramework.Resource.LoadAssetCallbacks m_loadUISpriteAssetsCallBack;
        /// <summary>
        /// Set to true only after LoadAssembly, RegistAdaptor, AdaptorConvertor and HotfixStart
        /// have all returned; if any of them throws, it stays false and OnUpdate does not switch.
        /// </summary>
        public bool IsLoadHotFixDLL
        {
            get;
            private set;
        }

        /// <summary>
        /// The order matters: flags and counters are reset and the callback pairs built before
        /// LoadAllResources runs. It passes these fields to LoadAsset, so an earlier request would
        /// carry a null pair on first entry or the previous entry's pair later.
        /// </summary>
        protected override void OnEnter(IFsm<IProcedureManager> procedureOwner)
        {
            base.OnEnter(procedureOwner);
            // Cleared so that a load finished during a previous entry cannot make OnUpdate switch
            // state before this entry's DLL is loaded.
            IsLoadHotFixDLL = false;

            ContinuePreload = false;
            NeedLoadResourcesCount = int.MaxValue;  //保证在加载热更新代码的时候不会进入切换到下一个场景的状态
            // Restarts the progress numerator at 0 for this entry.
            CurrentLoadResourcesCount = 0;


            m_loadHotFixDLLAssetsCallback = new LoadAssetCallbacks(OnLoadHotFixDLLAssetsSuccess, OnLoadHotFixDLLAssetsFail);
            m_loadHotFixPDBAssetsCallback = new LoadAssetCallbacks(OnLoadHotFixPDBAssetsSuccess, OnLoadHotFixPDBAssetsFail);
            m_loadTotalConfigSetsAssetsCallBack = new LoadAssetCallbacks(LoadTotalConfigSetsAssetSuccess, LoadTotalConfigSetsAssetFail);
            m_loadConfigAssetsCallBack = new LoadAssetCallbacks(LoadConfigAssetSuccess, LoadConfigAssetFail);
            m_loadEntitiesAssetsCallBack = new LoadAssetCallbacks(LoadEntitiesAssetSuccess, LoadEntitiesAssetFail);
            m_loadUIAssetsCallBack = new LoadAssetCallbacks(LoadUIAssetSuccess, LoadUIAssetFail);
            m_loadShaderAssetsCallBack = new LoadAssetCallbacks(LoadShaderAssetSuccess, LoadShaderAssetFail);
            m_loadTotalUISpriteListAssetsCallBack = new LoadAssetCallbacks(LoadTotalUISpriteListAssetSuccess, LoadTotalUISpriteListAssetFail);
            m_loadUISpriteListAssetsCallBack = new LoadAssetCallbacks(LoadUISpriteListAssetSuccess, LoadUISpriteListAssetFail);
            m_loadUISpriteAssetsCallBack = new LoadAssetCallbacks(LoadUISpriteAssetSuccess, LoadUISpriteAssetFail);

            // When no form instance exists, nothing is shown, and the progress updates in the
            // handlers are skipped the same way.
            PreloadResourcesUIForm.Instance?.ShowOrHide(true);
            LoadAllResources();
        }

        protected override void OnLeave(IFsm<IProcedureManager> procedureOwner, bool isShutdown)
        {
            base.OnLeave(procedureOwner, isShutdown);
        }

        /// <summary>
        /// Switches only when both flags are true. E.g. in Debug mode, when the DLL arrives before
        /// any PDB bytes exist, IsLoadHotFixDLL is still false, and the state stays even if
        /// ContinuePreload is already true.
        /// </summary>
        protected override void OnUpdate(IFsm<IProcedureManager> procedureOwner, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(procedureOwner, elapseSeconds, realElapseSeconds);

            if (!ContinuePreload)
            {
                return;
            }

            if (IsLoadHotFixDLL)
            {
                ChangeState(procedureOwner, typeof(ProcedurePreload));
            }

        }
        #region 加载全部资源

        /// <summary>
        /// 加载全部资源
        /// </summary>
        private void LoadAllResources()
        {
            // Only the hot-fix files are requested here. Debug mode issues two independent
            // requests whose completion order is not fixed, which is why both handlers check for
            // the other file's bytes. A mode other than Debug or Release requests nothing, so
            // IsLoadHotFixDLL stays false.
            if (GameEntry.MyHotFixComponent.Mode == HotFixMode.Debug)
            {
                // Counted before the request, so the counter includes requests still in flight.
                AllPreloadResourcesCount++;
                GameEntry.Resource.LoadAsset("Assets/GameMain/HotFixDLL/HotFix.dll.bytes", m_loadHotFixDLLAssetsCallback);

                // The PDB is requested only in Debug mode, right after the DLL.
                AllPreloadResourcesCount++;
                GameEntry.Resource.LoadAsset("Assets/GameMain/HotFixDLL/HotFix.pdb.bytes", m_loadHotFixPDBAssetsCallback);
            }
            else if (GameEntry.MyHotFixComponent.Mode == HotFixMode.Release)
            {
                AllPreloadResourcesCount++;
                GameEntry.Resource.LoadAsset("Assets/GameMain/HotFixDLL/HotFix.dll.bytes", m_loadHotFixDLLAssetsCallback);
            }
        }

        void ContinueLoad()
        {
        }
        #endregion

        #region 加载 HotFix.DLL 和 HotFix.PDB 资源表, 加载并执行所有的HotFix.DLL
        /// <summary>
        /// 配置 HotFix.DLL 总表资源加载完成时
        /// </summary>
        private void OnLoadHotFixDLLAssetsSuccess(string assetName, object asset, float duration, object userData)
        {
            // Counted before the null and name checks, so a load that yields no usable asset still
            // advances the numerator.
            CurrentLoadResourcesCount++;
            // Only a non-null asset whose path contains "HotFix.dll" is used; otherwise the
            // handler returns after counting.
            if (asset != null && assetName.Contains("HotFix.dll"))
            {
                // The key is the file name taken from the path by GetAssetFromPath, then passed
                // through RemoveAssetSuffix. Two assets with the same file name in different
                // folders map to one key, and the later one is only logged, not stored.
                string assetname = GameEntry.OtherData.GetAssetFromPath(assetName);
                assetname = GameEntry.OtherData.RemoveAssetSuffix(assetname);
                if (!GameEntry.OtherData.TotalResourcesDict.ContainsKey(assetname))
                {
                    GameEntry.OtherData.TotalResourcesDict[assetname] = asset;
                }
                else
                {
                    Debug.LogError("资源名：" + assetname + "，（" + assetName + "） 在资源字典中重复了！");
                }

                // The as cast yields null for a non-TextAsset, leaving DLLBytes as it was.
                TextAsset textAsset = asset as TextAsset;
                if (textAsset != null)
                {
                    GameEntry.MyHotFixComponent.DLLBytes = textAsset.bytes;
                }

                // Release loads the assembly with no symbol stream; the PDB is never requested in
                // this mode.
                if (GameEntry.MyHotFixComponent.Mode == HotFixMode.Release)
                {
                    // The stream is disposed when the block ends, after HotfixStart has returned.
                    using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(GameEntry.MyHotFixComponent.DLLBytes))
                    {
                        // The same sequence appears in all three load paths: LoadAssembly, then
                        // RegistAdaptor, AdaptorConvertor and HotfixStart, each on the same
                        // AppDoMainInstance.
                        GameEntry.MyHotFixComponent.AppDoMainInstance.LoadAssembly(memoryStream, null, new Mono.Cecil.Pdb.PdbReaderProvider());
                        GameEntry.MyHotFixComponent.RegistAdaptor();
                        GameEntry.MyHotFixComponent.AdaptorConvertor();
                        GameEntry.MyHotFixComponent.HotfixStart();

                        ContinueLoad();
                        IsLoadHotFixDLL = true;

                        Debug.Log(string.Format("{0} 模式下加载HotFix.DLL成功", GameEntry.MyHotFixComponent.Mode.ToString()));
                    }
                }
                else if (GameEntry.MyHotFixComponent.DLLBytes != null && GameEntry.MyHotFixComponent.PDBBytes != null && GameEntry.MyHotFixComponent.Mode == HotFixMode.Debug)
                {
                    // The PDB stream is passed as the symbol stream and read with the Mono.Cecil
                    // PDB reader provider.
                    using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(GameEntry.MyHotFixComponent.DLLBytes))
                    using (System.IO.MemoryStream dataStream = new System.IO.MemoryStream(GameEntry.MyHotFixComponent.PDBBytes))
                    {
                        GameEntry.MyHotFixComponent.AppDoMainInstance.LoadAssembly(memoryStream, dataStream, new Mono.Cecil.Pdb.PdbReaderProvider());
                        GameEntry.MyHotFixComponent.RegistAdaptor();
                        GameEntry.MyHotFixComponent.AdaptorConvertor();
                        GameEntry.MyHotFixComponent.HotfixStart();

                        ContinueLoad();
                        IsLoadHotFixDLL = true;

                        Debug.Log(string.Format("{0} 模式下加载HotFix.DLL和HotFix.PDB成功", GameEntry.MyHotFixComponent.Mode.ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// 加载配置 HotFix.DLL 总表资源失败时
        /// </summary>
        private void OnLoadHotFixDLLAssetsFail(string assetName, LoadResourceStatus status, string errorMessage, object userData)
        {
            // Only logs: the numerator is not incremented and IsLoadHotFixDLL stays false, so the
            // procedure does not move on.
            Debug.LogError(string.Format("配置HotFix.DLL总表资源加载失败：{0} ，状态：{1} ,错误消息：{2}", assetName, status, errorMessage));
        }

        /// <summary>
        /// 配置 HotFix.PDB 总表资源加载完成时
        /// </summary>
        private void OnLoadHotFixPDBAssetsSuccess(string assetName, object asset, float duration, object userData)
        {
            CurrentLoadResourcesCount++;
            // Only the name is checked here. With a null asset, the key is still stored, and the
            // cast below yields null, so PDBBytes is left unchanged.
            if (assetName.Contains("HotFix.pdb"))
            {
                string assetname = GameEntry.OtherData.GetAssetFromPath(assetName);
                assetname = GameEntry.OtherData.RemoveAssetSuffix(assetname);
                if (!GameEntry.OtherData.TotalResourcesDict.ContainsKey(assetname))
                {
                    GameEntry.OtherData.TotalResourcesDict[assetname] = asset;
                }
                else
                {
                    Debug.LogError("资源名：" + assetname + "，（" + assetName + "） 在资源字典中重复了！");
                }

                TextAsset textAsset = asset as TextAsset;
                if (textAsset != null)
                {
                    // Written before the check below, so the check sees these bytes and loads only
                    // if the DLL bytes are already present.
                    GameEntry.MyHotFixComponent.PDBBytes = textAsset.bytes;

                    // Mirror of the Debug branch of the DLL handler: whichever of the two handlers
                    // completes second finds both byte arrays and performs the load.
                    if (GameEntry.MyHotFixComponent.DLLBytes != null && GameEntry.MyHotFixComponent.PDBBytes != null && GameEntry.MyHotFixComponent.Mode == HotFixMode.Debug)
                    {
                        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(GameEntry.MyHotFixComponent.DLLBytes))
                        using (System.IO.MemoryStream dataStream = new System.IO.MemoryStream(GameEntry.MyHotFixComponent.PDBBytes))
                        {
                            GameEntry.MyHotFixComponent.AppDoMainInstance.LoadAssembly(memoryStream, dataStream, new Mono.Cecil.Pdb.PdbReaderProvider());
                            GameEntry.MyHotFixComponent.RegistAdaptor();
                            GameEntry.MyHotFixComponent.AdaptorConvertor();
                            GameEntry.MyHotFixComponent.HotfixStart();

                            ContinueLoad();
                            IsLoadHotFixDLL = true;

                            Debug.Log(string.Format("{0} 模式下加载HotFix.DLL和HotFix.PDB成功", GameEntry.MyHotFixComponent.Mode.ToString()));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 加载配置 HotFix.PDB 总表资源失败时
        /// </summary>
        private void OnLoadHotFixPDBAssetsFail(string assetName, LoadResourceStatus status, string errorMessage, object userData)
        {
            // Only logs; in Debug mode, without PDB bytes neither handler loads the assembly, so
            // IsLoadHotFixDLL is not set.
            Debug.LogError(string.Format("加载HotFix.PDB（符号）文件加载失败：{0} ，状态：{1} ,错误消息：{2}", assetName, status, errorMessage));

        }
        #endregion

        #region 加载总配置文件表 TotalConfigSets
        /// <summary>
        /// 配置总表资源加载完成时
        /// </summary>
        private void LoadTotalConfigSetsAssetSuccess(string assetName, object asset, float duration, object userData)
        {
            // The list file itself is counted and stored in TotalResourcesDict like any other
            // asset before it is parsed.
            CurrentLoadResourcesCount++;
            string assetname = GameEntry.OtherData.GetAssetFromPath(assetName);
            assetname = GameEntry.OtherData.RemoveAssetSuffix(assetname);
            if (!GameEntry.OtherData.TotalResourcesDict.ContainsKey(assetname))
            {
                GameEntry.OtherData.TotalResourcesDict[assetname] = asset;
            }
            else
            {
                Debug.LogError("资源名：" + assetname + "，（" + assetName + "） 在资源字典中重复了！");
            }
            // Only an asset whose file name is exactly TotalConfigSets.txt is parsed; any other
            // asset through this pair is just counted and stored.
            if (GameEntry.OtherData.GetAssetFromPath(assetName) == "TotalConfigSets.txt")
            {
                // A direct cast, so a non-TextAsset throws InvalidCastException; the null check
                // only catches a null asset.
                TextAsset textAsset = (TextAsset)asset;
                if (textAsset != null)
                {
                    // Carriage returns are removed so CRLF and LF files give the same names. A
                    // trailing newline leaves an empty last entry, e.g. "Item\nSkill\n" → ["Item",
                    // "Skill", ""].
                    string[] infos = textAsset.text.Replace("\r", "").Split('\n');
                    for (int i = 0; i < infos.Length; i++)
                    {
                        // A name already in the list, from this file or an earlier entry, is
                        // logged and not added again.
                        if (!TotalConfigSetsList.Contains(infos[i]))
                        {
                            TotalConfigSetsList.Add(infos[i]);
                        }
                        else
                        {
                            Debug.LogError("资源名为：" + infos[i] + " 的资源已经存在与配置资源字典中了！");
                        }
                    }

                    // Each name N becomes a request for Assets/GameMain/Configs/N.txt, answered by
                    // LoadConfigAssetSuccess.
                    for (int i = 0; i < TotalConfigSetsList.Count; i++)
                    {
                        AllPreloadResourcesCount++;
                        GameEntry.Resource.LoadAsset("Assets/GameMain/Configs/" + TotalConfigSetsList[i] + ".txt", m_loadConfigAssetsCallBack);
                    }
                }
            }

            // Progress is the float ratio of successes to NeedLoadResourcesCount, e.g. 4 /
            // 2147483647 ≈ 0.0000000019 while the value set in OnEnter is in place.
            PreloadResourcesUIForm.Instance?.SetProgress((float)CurrentLoadResourcesCount / NeedLoadResourcesCount);
        }
        /// <summary>
        /// 配置总表资源加载失败时
        /// </summary>
        private void LoadTotalConfigSetsAssetFail(string assetName, LoadResourceStatus status, string errorMessage, object userData)
        {
            Debug.LogError(string.Format("配置文件总表资源加载失败：{0} ，状态：{1} ,错误消息：{2}", assetName, status, errorMessage));
        }

        /// <summary>
        /// 配置资源加载完成时
        /// </summary>
        private void LoadConfigAssetSuccess(string assetName, object asset, float duration, object userData)
        {
            // Each config is stored twice under the same key, in TotalResourcesDict and
            // ConfigDict. Each dictionary does its own duplicate check, so a name can be rejected
            // by one and accepted by the other.
            CurrentLoadResourcesCount++;
            string assetname = GameEntry.OtherData.GetAssetFromPath(assetName);
            assetname = GameEntry.OtherData.RemoveAssetSuffix(assetname);
            if (!GameEntry.OtherData.TotalResourcesDict.ContainsKey(assetname))
            {
                GameEntry.OtherData.TotalResourcesDict[assetname] = asset;
            }
            else
            {
                Debug.LogError("资源名：" + assetname + "，（" + assetName + "） 在资源字典中重复了！");
            }

            if (!GameEntry.OtherData.ConfigDict.ContainsKey(assetname))
            {
                GameEntry.OtherData.ConfigDict[assetname] = asset;
            }
            else
            {
                Debug.LogError("资源名：" + assetname + "，（" + assetName + "） 在配置资源字典中重复了！");
            }

            PreloadResourcesUIForm.Instance?.SetProgress((float)CurrentLoadResourcesCount / NeedLoadResourcesCount);
        }

        /// <summary>
        /// 配置资源加载失败时
        /// </summary>
        private void LoadConfigAssetFail(string assetName, LoadResourceStatus status, string errorMessage, object userData)
        {
            Debug.LogError(string.Format("配置资源加载失败：{0} ，状态：{1} ,错误消息：{2}", assetName, status, errorMessage));

        }
        #endregion

        #region 加载总配置实体表 EntitiesSets
        /// <summary>
        /// 实体总表资源加载完成时
        /// </summary>
        private void LoadEntitiesAssetSuccess(string assetName, object asset, float duration, object userData)
        {
            // One handler serves both EntitiesSets.txt and the prefabs it names, since those
            // prefab requests are issued with this same callback pair.
            CurrentLoadResourcesCount++;
            string assetname = GameEntry.OtherData.GetAssetFromPath(assetName);
            assetname = GameEntry.OtherData.RemoveAssetSuffix(assetname);
            if (!GameEntry.OtherData.TotalResourcesDict.ContainsKey(assetname))
            {
                GameEntry.OtherData.TotalResourcesDict[assetname] = asset;
            }
            else
            {
                Debug.LogError("资源名：" + assetname + "，（" + assetName + "） 在资源字典中重复了！");
            }

            // The list file is recognised by its exact file name; anything else is treated as a
            // prefab.
            if (GameEntry.OtherData.GetAssetFromPath(assetName) == "EntitiesSets.txt")
            {
                TextAsset textAsset = (TextAsset)asset;
                if (textAsset != null)
                {
                    string[] infos = textAsset.text.Replace("\r", "").Split('\n');
                    for (int i = 0; i < infos.Length; i++)
                    {
                        if (!EntitiesNameList.Contains(infos[i]))
                        {
                            EntitiesNameList.Add(infos[i]);
                        }
                        else
                        {
                            Debug.LogError("资源名为：" + infos[i] + " 的资源已经存在与实体资源字典中了！");
                        }
                    }

                    for (int i = 0; i < EntitiesNameList.Count - 1; i++)
                    {
                        AllPreloadResourcesCount++;
                        // Each name N becomes Assets/GameMain/Entities/N.prefab and returns
                        // through this handler into the else branch.
                        GameEntry.Resource.LoadAsset("Assets/GameMain/Entities/" + EntitiesNameList[i] + ".prefab", m_loadEntitiesAssetsCallBack);
                    }
                }
            }
            else
            {
                // A prefab whose key is not listed stays only in TotalResourcesDict. The list is
                // filled before its prefabs arrive, because they are requested only after it is
                // parsed.
                if (EntitiesNameList.Contains(assetname))
                {
                    if (!GameEntry.OtherData.EntitiesDict.ContainsKey(assetname))
                    {
                        GameEntry.OtherData.EntitiesDict[assetname] = asset;
                    }
                    else
                    {
                        Debug.LogError("资源名：" + assetname + "，（" + assetName + "） 在实体资源字典中重复了！");
                    }
                }
            }

            PreloadResourcesUIForm.Instance?.SetProgress((float)CurrentLoadResourcesCount / NeedLoadResourcesCount);
        }
        /// <summary>
        /// 实体总表资源加载失败时
        /// </summary>
        void LoadEntitiesAssetFail(string assetName, LoadResourceStatus status, string errorMessage, object userData)
        {
            Debug.LogError(string.Format("实体资源加载失败：{0} ，状态：{1} ,错误消息：{2}", assetName, status, errorMessage));
        }
        #endregion

        #region 加载总UI表 UIFormSets
        /// <summary>
        /// UI总表资源加载完成时
        /// </summary>
        private void LoadUIAssetSuccess(string assetName, object asset, float duration, object userData)
        {
            // Same two-role pattern as the entity handler, here for UIFormSets.txt and the forms
            // under Assets/GameMain/UI/UIForms.
            CurrentLoadResourcesCount++;
            string assetname = GameEntry.OtherData.GetAssetFromPath(assetName);
            assetname = GameEntry.OtherData.RemoveAssetSuffix(assetname);
            if (!GameEntry.OtherData.TotalResourcesDict.ContainsKey(assetname))
            {
                GameEntry.OtherData.TotalResourcesDict[assetname] = asset;
            }
            else
            {
                Debug.LogError("资源名：" + assetname + "，（" + assetName + "） 在资源字典中重复了！");
            }
            if (GameEntry.OtherData.GetAssetFromPath(assetName) == "UIFormSets.txt")
            {
                TextAsset textAsset = (TextAsset)asset;
                if (textAsset != null)
                {
                    string[] infos = textAsset.text.Replace("\r", "").Split('\n');
                    for (int i = 0; i < infos.Length; i++)
                    {
                        if (!UIFormNameList.Contains(infos[i]))
                        {
                            UIFormNameList.Add(infos[i]);
                        }
                        else
                        {
                            Debug.LogError("资源名为：" + infos[i] + " 的资源已经存在与UI资源字典中了！");
                        }
                    }

                    for (int i = 0; i < UIFormNameList.Count - 1; i++)
                    {
                        AllPreloadResourcesCount++;
                        // Each name N becomes Assets/GameMain/UI/UIForms/N.prefab and comes back
                        // through this same handler.
                        GameEntry.Resource.LoadAsset("Assets/GameMain/UI/UIForms/" + UIFormNameList[i] + ".prefab", m_loadUIAssetsCallBack);
                    }
                }
            }
            else
            {
                // Only listed forms enter UIFormsDict; others stay only in TotalResourcesDict.
                if (UIFormNameList.Contains(assetname))
                {
                    if (!GameEntry.OtherData.UIFormsDict.ContainsKey(assetname))
                    {
                        GameEntry.OtherData.UIFormsDict[assetname] = asset;
                    }
                    else
                    {
                        Debug.LogError("资源名：" + assetname + "，（" + assetName + "） 在UI资源字典中重复了！");
                    }
                }
            }

            PreloadResourcesUIForm.Instance?.SetProgress((float)CurrentLoadResourcesCount / NeedLoadResourcesCount);
        }

        /// <summary>
        /// UI总表资源加载失败时
        /// </summary>
        private void LoadUIAssetFail(string assetName, LoadResourceStatus status, string errorMessage, object userData)
        {
            Debug.LogError(string.Format("UI资源加载失败：{0} ，状态：{1} ,错误消息：{2}", assetName, status, errorMessage));
        }
        #endregion

        #region 加载总Shader表 ShaderSets
        /// <summary>
        /// Shader总表资源加载完成时
        /// </summary>
        private void LoadShaderAssetSuccess(string assetName, object asset, float duration, object userData)
        {
            // Same two-role pattern, here for ShaderSets.txt and the .shader files it names;
            // listed shaders go into ShaderDict.
            CurrentLoadResourcesCount++;
            string assetname = GameEntry.OtherData.GetAssetFromPath(assetName);
            assetname = GameEntry.OtherData.RemoveAssetSuffix(assetname);
            if (!GameEntry.OtherData.TotalResourcesDict.ContainsKey(assetname))
            {
                GameEntry.OtherData.TotalResourcesDict[assetname] = asset;
            }
            else
            {
                Debug.LogError("资源名：" + assetname + "，（" + assetName + "） 在资源字典中重复了！");
            }

            if (GameEntry.OtherData.GetAssetFromPath(assetName) == "ShaderSets.txt")
            {
                TextAsset textAsset = (TextAsset)asset;
                if (textAsset != null)
                {
                    string[] infos = textAsset.text.Replace("\r", "").Split('\n');
                    for (int i = 0; i < infos.Length; i++)
                    {
                        if (!ShaderList.Contains(infos[i]))
                        {
                            ShaderList.Add(infos[i]);
                        }
                        else
                        {
                            Debug.LogError("资源名为：" + infos[i] + " 的资源已经存在与实体资源字典中了！");
                        }
                    }

                    for (int i = 0; i < ShaderList.Count - 1; i++)
                    {
                        AllPreloadResourcesCount++;
                        GameEntry.Resource.LoadAsset("Assets/GameMain/Shaders/" + ShaderList[i] + ".shader", m_loadShaderAssetsCallBack);
                    }
                }
            }
            else
            {
                if (ShaderList.Contains(assetname))
                {
                    if (!GameEntry.OtherData.ShaderDict.ContainsKey(assetname))
                    {
                        GameEntry.OtherData.ShaderDict[assetname] = asset;
                    }
                    else
                    {
                        Debug.LogError("资源名：" + assetname + "，（" + assetName + "） 在Shader资源字典中重复了！");
                    }
                }
            }

            PreloadResourcesUIForm.Instance?.SetProgress((float)CurrentLoadResourcesCount / NeedLoadResourcesCount);
        }
        /// <summary>
        /// Shader总表资源加载失败时
        /// </summary>
        void LoadShaderAssetFail(string assetName, LoadResourceStatus status, string errorMessage, object userData)
        {
            Debug.LogError(string.Format("Shader资源加载失败：{0} ，状态：{1} ,错误消息：{2}", assetName, status, errorMessage));
        }
        #endregion

        #region 加载总UISprite表 TotalList
        /// <summary>
        /// UI精灵图片总表资源加载完成时
        /// </summary>
        private void LoadTotalUISpriteListAssetSuccess(string assetName, object asset, float duration, object userData)
        {
            // This pair serves two levels: TotalList.txt, whose lines are folder names, and each
            // folder's list file, whose lines name list files under Configs/UISpriteList. E.g.
            // line "Common" → AllUISprites/Common/Common.txt, whose line "Icons" →
            // Configs/UISpriteList/Icons.txt.
            CurrentLoadResourcesCount++;
            string assetname = GameEntry.OtherData.GetAssetFromPath(assetName);
            assetname = GameEntry.OtherData.RemoveAssetSuffix(assetname);
            if (!GameEntry.OtherData.TotalResourcesDict.ContainsKey(assetname))
            {
                GameEntry.OtherData.TotalResourcesDict[assetname] = asset;
            }
            else
            {
                Debug.LogError("资源名：" + assetname + "，（" + assetName + "） 在资源字典中重复了！");
            }

            // Only a file named exactly TotalList.txt takes the first branch; every other asset
            // through this pair is read as a folder list file.
            if (GameEntry.OtherData.GetAssetFromPath(assetName) == "TotalList.txt")
            {
                TextAsset textAsset = (TextAsset)asset;
                if (textAsset != null)
                {
                    string[] infos = textAsset.text.Replace("\r", "").Split('\n');
                    for (int i = 0; i < infos.Length; i++)
                    {
                        if (!UISpriteList.Contains(infos[i]))
                        {
                            UISpriteList.Add(infos[i]);
                        }
                        else
                        {
                            Debug.LogError("资源名为：" + infos[i] + " 的资源已经存在与实体资源字典中了！");
                        }
                    }

                    for (int i = 0; i < UISpriteList.Count; i++)
                    {
                        AllPreloadResourcesCount++;
                        // Folder and file share the name, and the request comes back through this
                        // same pair into the else branch.
                        GameEntry.Resource.LoadAsset("Assets/GameMain/UI/UISprites/AllUISprites/" + UISpriteList[i] + "/" + UISpriteList[i] + ".txt", m_loadTotalUISpriteListAssetsCallBack);
                    }
                }
            }
            else
            {
                // This branch has no membership check: any asset other than TotalList.txt arriving
                // here is parsed as a list of names, and a non-TextAsset makes the direct cast
                // throw.
                TextAsset textAsset = (TextAsset)asset;
                if (textAsset != null)
                {
                    string[] infos = textAsset.text.Replace("\r", "").Split('\n');
                    for (int i = 0; i < infos.Length; i++)
                    {
                        if (!UISpriteAssetsListName.Contains(infos[i]))
                        {
                            UISpriteAssetsListName.Add(infos[i]);
                        }
                        else
                        {
                            Debug.LogError("资源名为：" + infos[i] + " 的资源已经存在与实体资源字典中了！");
                        }
                    }

                    for (int i = 0; i < UISpriteAssetsListName.Count - 1; i++)
                    {
                        AllPreloadResourcesCount++;
                        // Each name N becomes Assets/GameMain/Configs/UISpriteList/N.txt, answered
                        // by LoadUISpriteListAssetSuccess.
                        GameEntry.Resource.LoadAsset("Assets/GameMain/Configs/UISpriteList/" + UISpriteAssetsListName[i] + ".txt", m_loadUISpriteListAssetsCallBack);
                    }
                }
            }

            PreloadResourcesUIForm.Instance?.SetProgress((float)CurrentLoadResourcesCount / NeedLoadResourcesCount);
        }
        /// <summary>
        /// UI精灵图片总表资源加载失败时
        /// </summary>
        void LoadTotalUISpriteListAssetFail(string assetName, LoadResourceStatus status, string errorMessage, object userData)
        {
            Debug.LogError(string.Format("UI精灵资源加载失败：{0} ，状态：{1} ,错误消息：{2}", assetName, status, errorMessage));
        }


        /// <summary>
        /// UI精灵图片列表资源加载完成时
        /// </summary>
        private void LoadUISpriteListAssetSuccess(string assetName, object asset, float duration, object userData)
        {
            // Third level: a list file named in UISpriteAssetsListName yields sprite names, and
            // each sprite is requested from the folder named like the list.
            CurrentLoadResourcesCount++;
            string assetname = GameEntry.OtherData.GetAssetFromPath(assetName);
            assetname = GameEntry.OtherData.RemoveAssetSuffix(assetname);
            if (!GameEntry.OtherData.TotalResourcesDict.ContainsKey(assetname))
            {
                GameEntry.OtherData.TotalResourcesDict[assetname] = asset;
            }
            else
            {
                Debug.LogError("资源名：" + assetname + "，（" + assetName + "） 在资源字典中重复了！");
            }
            // A list whose key was not gathered from a folder list file is stored but not parsed.
            if (UISpriteAssetsListName.Contains(assetname))
            {
                TextAsset textAsset = (TextAsset)asset;
                if (textAsset != null)
                {
                    string[] infos = textAsset.text.Replace("\r", "").Split('\n');
                    // Not cleared between lists, so UISpriteAssetsName holds the sprites of every
                    // list loaded so far, and a sprite of an earlier list that finishes after a later
                    // list has arrived is still put in UISpriteDict; only this list's names are loaded.
                    int firstName = UISpriteAssetsName.Count;
                    for (int i = 0; i < infos.Length - 1; i++)
                    {
                        if (!UISpriteAssetsName.Contains(infos[i]))
                        {
                            UISpriteAssetsName.Add(infos[i]);
                        }
                        else
                        {
                            Debug.LogError("资源名为：" + infos[i] + " 的资源已经存在与实体资源字典中了！");
                        }
                    }

                    // The folder is the list's own key, e.g. list "Icons" with line "Btn" →
                    // AllUISprites/Icons/Btn.png. A name already added by another list is neither
                    // added again nor requested from this folder.
                    for (int i = firstName; i < UISpriteAssetsName.Count; i++)
                    {
                        AllPreloadResourcesCount++;
                        GameEntry.Resource.LoadAsset("Assets/GameMain/UI/UISprites/AllUISprites/" + assetname + "/" + UISpriteAssetsName[i] + ".png", m_loadUISpriteAssetsCallBack);
                    }
                }
            }

            PreloadResourcesUIForm.Instance?.SetProgress((float)CurrentLoadResourcesCount / NeedLoadResourcesCount);
        }
        /// <summary>
        /// UI精灵图片列表资源加载失败时
        /// </summary>
        void LoadUISpriteListAssetFail(string assetName, LoadResourceStatus status, string errorMessage, object userData)
        {
            Debug.LogError(string.Format("UI精灵图片列表资源加载失败：{0} ，状态：{1} ,错误消息：{2}", assetName, status, errorMessage));
        }

        /// <summary>
        /// UI精灵图片资源加载完成时
        /// </summary>
        private void LoadUISpriteAssetSuccess(string assetName, object asset, float duration, object userData)
        {
            // Leaf level: sprites are stored in TotalResourcesDict and, if named by a list, in
            // UISpriteDict.
            CurrentLoadResourcesCount++;
            string assetname = GameEntry.OtherData.GetAssetFromPath(assetName);
            assetname = GameEntry.OtherData.RemoveAssetSuffix(assetname);
            if (!GameEntry.OtherData.TotalResourcesDict.ContainsKey(assetname))
            {
                GameEntry.OtherData.TotalResourcesDict[assetname] = asset;
            }
            else
            {
                Debug.LogError("资源名：" + assetname + "，（" + assetName + "） 在资源字典中重复了！");
            }
            // Membership is checked against the names of every list loaded so far.
            if (UISpriteAssetsName.Contains(assetname))
            {
                // The first sprite stored under a key is kept; a later one with the same key is
                // only logged.
                if (!GameEntry.OtherData.UISpriteDict.ContainsKey(assetname))
                {
                    GameEntry.OtherData.UISpriteDict[assetname] = asset;
                }
                else
                {
                    Debug.LogError("UISprite资源已经存在与 UISprite 字典中了！");
                }
            }

            PreloadResourcesUIForm.Instance?.SetProgress((float)CurrentLoadResourcesCount / NeedLoadResourcesCount);
        }
        /// <summary>
        ///  UI精灵图片资源加载失败时
        /// </summary>
        void LoadUISpriteAssetFail(string assetName, LoadResourceStatus status, string errorMessage, object userData)
        {
            // Only logs; the sprite is absent from both dictionaries, and the numerator does not
            // advance.
            Debug.LogError(string.Format("UI精灵资源加载失败：{0} ，状态：{1} ,错误消息：{2}", assetName, status, errorMessage));
        }
        #endregion
    }
}
