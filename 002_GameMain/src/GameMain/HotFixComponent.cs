/*
 * Hosts an ILRuntime AppDomain and drives code in the hot-fix assembly from Unity's component
 * lifecycle. Awake creates the domain when EnableHotFix is set. RegistAdaptor and AdaptorConvertor
 * must run on that domain before hot-fix code creates delegates of the shapes they cover, and the
 * hot-fix assembly must be loaded into it before HotfixStart instantiates HotFix.HotFixEntry and
 * binds its methods to the ILInstanceMethod fields. From then on, each Unity message on this
 * component is forwarded to the matching hot-fix method; before binding, those forwards do
 * nothing. The public Do helpers let hot-fix code start coroutines and instantiate or destroy
 * objects through this MonoBehaviour.
 */
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using UnityEngine;
using UnityGameFramework.Runtime;
using System;
using System.Collections;
using GameFramework.Resource;
using GameFramework;
using GameFramework.Event;
using GoogleMobileAds.Api;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using ILRuntime.CLR.TypeSystem;

namespace GameMain
{
    public class HotFixComponent : GameFrameworkComponent
    {
        [Header("HotFix模式")] 
        public HotFixMode Mode;
        /// <summary>
        /// When false, InitiaHotFixConponent creates no AppDomain, so AppDoMainInstance stays null
        /// and HotfixStart, RegistAdaptor and AdaptorConvertor would all dereference null.
        /// </summary>
        [Header("是否启用HotFix")] 
        public bool EnableHotFix = true;

        /// <summary>
        /// 加载热更DLL资源的回调
        /// </summary>
        private LoadAssetCallbacks m_loadHotFixDLLAssetsCallBack;

        /// <summary>
        /// 热更程序集中逻辑代码的应用程序域，用于初始化热更所有的资源加载。核心类
        /// </summary>
        public ILRuntime.Runtime.Enviorment.AppDomain AppDoMainInstance { get; protected set; }

        /// <summary>
        /// 是否获得焦点
        /// </summary>
        public bool IsFocus { get; private set; } = true;

        /// <summary>
        /// 是否暂停
        /// </summary>
        public bool IsPause { get; private set; } = false;

        /// <summary>
        /// 是否进入热更新流程
        /// </summary>
        public bool IsEnterHotFix { get; private set; } = false;

        /// <summary>
        /// 热更新程序集DLL
        /// </summary>
        public byte[] DLLBytes { get; set; }

        /// <summary>
        /// 热更程序集调试符号。
        /// </summary>
        public byte[] PDBBytes { get; set; }

        #region//Hotfix代码加载的方法

        /// <summary>
        /// These are bound together in HotfixStart and are null until then. Every lifecycle
        /// forwarder below uses ?.Invoke, so Unity messages arriving before binding reach no
        /// hot-fix code. The parameter count chosen at binding must match the Invoke overload used
        /// here, for example two arguments for Update.
        /// </summary>
        private ILInstanceMethod AwakeMethod;
        private ILInstanceMethod OnEnableMethod;
        private ILInstanceMethod StartMethod;
        private ILInstanceMethod UpdateMethod;
        private ILInstanceMethod LateUpdateMethod;
        private ILInstanceMethod FixedUpdateMethod;
        private ILInstanceMethod OnDisableMethod;
        private ILInstanceMethod OnDestroyMethod;
        private ILInstanceMethod OnShutDownMethod;//实际不在UnityAPI内
        private ILInstanceMethod OnApplicationFocusMethod;
        private ILInstanceMethod OnApplicationPauseMethod;
        private ILInstanceMethod OnApplicationQuitMethod;
        #endregion

        protected override void Awake()
        {
            // base.Awake runs before the domain is created. The hot-fix Awake call after it only
            // fires if HotfixStart has already bound AwakeMethod.
            base.Awake();
            InitiaHotFixConponent();
            //-----------Hotfix调用Awake方法------------
            AwakeMethod?.Invoke();
        }

        private void OnEnable()
        {
            //----------Hotfix调用OnEnable方法--------
            OnEnableMethod?.Invoke();
        }
        private void Start()
        {
            StartMethod?.Invoke();
        }

        /// <summary>
        /// Passes the scaled frame time first and the unscaled time second, matching the
        /// two-parameter binding. For example, with Time.timeScale at 0 the first argument is 0
        /// while the second still advances.
        /// </summary>
        private void Update()
        {
            //-------Hotfix调用Update方法------
            UpdateMethod?.Invoke(Time.deltaTime, Time.unscaledDeltaTime);
        }

        private void LateUpdate()
        {
            //-------Hotfix调用LateUpdate方法-----
            LateUpdateMethod?.Invoke(Time.deltaTime, Time.unscaledDeltaTime);
        }

        /// <summary>
        /// Hands over the fixed physics step, scaled and unscaled, rather than the frame delta.
        /// </summary>
        private void FixedUpdate()
        {
            //---------Hotfix调用FixedUpdate方法------
            FixedUpdateMethod?.Invoke(Time.fixedDeltaTime, Time.fixedUnscaledDeltaTime);
        }

        private void OnDisable()
        {
            //-------Hotfix调用OnDisable方法-------
            OnDisableMethod?.Invoke();
        }

        /// <summary>
        /// OnDestroy is forwarded first and ShutDown second. ShutDown has no Unity message of its
        /// own and is reached from this method.
        /// </summary>
        private void OnDestroy()
        {
            //------HotFix调用OnDestroy--------
            OnDestroyMethod?.Invoke();
            //------HotFix调用Shutdown-------
            OnShutDownMethod?.Invoke();
        }
        private void OnApplicationFocus(bool focus)
        {
            // The flag is stored before forwarding and is kept even when no hot-fix is bound, so
            // IsFocus always reflects Unity's last focus message.
            IsFocus = focus;
            //------HotFix调用OnApplicationFocus方法-------
            OnApplicationFocusMethod?.Invoke(focus);
        }
        private void OnApplicationPause(bool pause)
        {
            // As with focus, IsPause is updated whether or not a hot-fix method is bound.
            IsPause = pause;
            //------HotFix调用OnApplicationPause方法-------
            OnApplicationPauseMethod?.Invoke(pause);
        }
        private void OnApplicationQuit()
        {
            //------HotFix调用OnApplicationQuit方法-------
            OnApplicationQuitMethod?.Invoke();
        }

        /// <summary>
        /// 初始化热更组件
        /// </summary>
        public void InitiaHotFixConponent()
        {
            // A second call, when a domain already exists, leaves both the domain and the byte
            // arrays untouched. A new domain starts with DLLBytes and PDBBytes cleared, so bytes
            // from an earlier load are not carried into it.
            if (EnableHotFix && AppDoMainInstance == null)
            {
                AppDoMainInstance = new ILRuntime.Runtime.Enviorment.AppDomain();
                DLLBytes = null;
                PDBBytes = null;
            }
        }

        /// <summary>
        /// 进入Hotfix流程Unity流程
        /// </summary>
        public void HotfixStart()
        {
            // This is set before the entry type is looked up, so it reads true even if the lookup
            // or instantiation throws.
            IsEnterHotFix = true;
            string typeName = "HotFix.HotFixEntry";
            // The entry type must already be in LoadedTypes and must be an interpreted ILType,
            // since there is no fallback here. Instantiate(true) runs its default constructor.
            object HotfixInstance = ((ILType)AppDoMainInstance.LoadedTypes[typeName]).Instantiate(true);
            // Each binding finds the method by name and parameter count, so a hot-fix overload
            // with a different count is not picked. These counts also decide which Invoke overload
            // the forwarders may use.
            AwakeMethod = new ILInstanceMethod(HotfixInstance, typeName, "Awake", 0);
            OnEnableMethod = new ILInstanceMethod(HotfixInstance, typeName, "OnEnable", 0);
            StartMethod = new ILInstanceMethod(HotfixInstance, typeName, "Start", 0);
            UpdateMethod = new ILInstanceMethod(HotfixInstance, typeName, "Update", 2);
            LateUpdateMethod = new ILInstanceMethod(HotfixInstance, typeName, "LateUpdate", 2);
            FixedUpdateMethod = new ILInstanceMethod(HotfixInstance, typeName, "FixedUpdate", 2);
            OnDisableMethod = new ILInstanceMethod(HotfixInstance, typeName, "OnDisable", 0);
            OnDestroyMethod = new ILInstanceMethod(HotfixInstance, typeName, "OnDestroy", 0);
            OnApplicationFocusMethod = new ILInstanceMethod(HotfixInstance, typeName, "OnApplicationFocus", 1);
            OnApplicationPauseMethod = new ILInstanceMethod(HotfixInstance, typeName, "OnApplicationPause", 1);
            OnApplicationQuitMethod = new ILInstanceMethod(HotfixInstance, typeName, "OnApplicationQuit", 0);
            OnShutDownMethod = new ILInstanceMethod(HotfixInstance, typeName, "ShutDown", 0);
            // This component's own Awake and OnEnable ran before the hot-fix was loaded, so once
            // binding is done, the hot-fix Awake and OnEnable are invoked here before Start.
            AwakeMethod?.Invoke();
            OnEnableMethod?.Invoke();
            //-----HotFix调用Start方法--------
            StartMethod?.Invoke();
        }

        #region //ILRuntime的方法

        /// <summary>
        /// 注册Adaptor
        /// </summary>
        public void RegistAdaptor()
        {
            // This needs AppDoMainInstance, so it runs after InitiaHotFixConponent. Each
            // registration lets ILRuntime build a host delegate of that shape around a hot-fix
            // method; signatures not listed here are not covered.
            AppDoMainInstance.DelegateManager.RegisterMethodDelegate<long>();
            AppDoMainInstance.DelegateManager.RegisterMethodDelegate<int>();
            AppDoMainInstance.DelegateManager.RegisterMethodDelegate<uint>();
            AppDoMainInstance.DelegateManager.RegisterMethodDelegate<byte>();
            AppDoMainInstance.DelegateManager.RegisterMethodDelegate<float>(); 
            AppDoMainInstance.DelegateManager.RegisterMethodDelegate<double>();
            AppDoMainInstance.DelegateManager.RegisterMethodDelegate<string>();
            AppDoMainInstance.DelegateManager.RegisterMethodDelegate<object>();
            AppDoMainInstance.DelegateManager.RegisterMethodDelegate<List<object>>();
            AppDoMainInstance.DelegateManager.RegisterMethodDelegate<GameObject>();
            AppDoMainInstance.DelegateManager.RegisterMethodDelegate<Object>();
            // Same shape as the Action that the LoadAssetSuccessCallback convertor casts to.
            AppDoMainInstance.DelegateManager.RegisterMethodDelegate<string, object,float, object>();
            // Same shape as the Action the LoadAssetFailureCallback convertor casts to.
            AppDoMainInstance.DelegateManager.RegisterMethodDelegate<string, LoadResourceStatus, string, object>();
            // Backs the EventHandler<GameEventArgs> convertor in AdaptorConvertor.
            AppDoMainInstance.DelegateManager.RegisterMethodDelegate<object, GameEventArgs>();
            AppDoMainInstance.DelegateManager.RegisterMethodDelegate<bool>();
            AppDoMainInstance.RegisterCrossBindingAdaptor(new CoroutineAdapter());
            AppDoMainInstance.DelegateManager.RegisterMethodDelegate<UnityEngine.Object, GameEventArgs>();
            // Backs the EventHandler<EventArgs> convertor used for ad callbacks.
            AppDoMainInstance.DelegateManager.RegisterMethodDelegate<object, EventArgs>();
        }

        /// <summary>
        /// 委托冲突转化
        /// </summary>
        public void AdaptorConvertor()
        {
            //Event和GameFrameWokEvent相同的委托结构特殊处理
            AppDoMainInstance.DelegateManager.RegisterDelegateConvertor<EventHandler<GameEventArgs>>((action) =>
            {
                // ILRuntime passes the convertor the generic Action it built for the hot-fix
                // method. Wrapping it in EventHandler<GameEventArgs> lets it be subscribed where
                // that exact type is required. The cast depends on Action<object, GameEventArgs>
                // being registered in RegistAdaptor.
                return new EventHandler<GameEventArgs>((sender, e) =>
                {
                    ((System.Action<object, GameEventArgs>)action)(sender, e);
                });
            });
            //Action<T>相同的委托结构特殊处理
            AppDoMainInstance.DelegateManager.RegisterDelegateConvertor<GameFrameworkAction<object>>((action) =>
            {
                // Wraps the Action<object> built from the object registration so it can be passed
                // where a GameFrameworkAction<object> is required; the same pattern repeats for
                // each convertor below.
                return new GameFrameworkAction<object>((a) =>
                {
                    ((System.Action<object>)action)(a);
                });
            });
            //Action相同的委托结构特殊处理
            AppDoMainInstance.DelegateManager.RegisterDelegateConvertor<UnityEngine.Events.UnityAction>((action) =>
            {
                // Wraps a parameterless Action so it can be passed where a UnityAction is
                // expected.
                return new UnityEngine.Events.UnityAction(() =>
                {
                    ((System.Action)action)();
                });
            });
            //UnityAction<float>
            AppDoMainInstance.DelegateManager.RegisterDelegateConvertor<UnityEngine.Events.UnityAction<float>>((action) =>
            {
                // The inner Action<float> relies on the float registration in RegistAdaptor.
                return new UnityEngine.Events.UnityAction<float>((a) =>
                {
                    ((System.Action<float>)action)(a);
                });
            });
            //LoadAssetSuccessCallback委托结构特殊
            AppDoMainInstance.DelegateManager.RegisterDelegateConvertor<LoadAssetSuccessCallback>((action) =>
            {
                // The argument order must stay asset name, asset, duration, user data, matching
                // the Action<string, object, float, object> registered in RegistAdaptor.
                return new LoadAssetSuccessCallback((assetName, asset, duration, userData) =>
                {
                    ((System.Action<string, object, float, object>)action)(assetName, asset, duration, userData);
                });
            });
            //LoadAssetFailureCallback委托结构特殊
            AppDoMainInstance.DelegateManager.RegisterDelegateConvertor<LoadAssetFailureCallback>((action) =>
            {
                // Forwards the asset name, load status, error message and user data in the same
                // order as the registered four-argument Action.
                return new LoadAssetFailureCallback((assetsName, status, errorMessage, userData) =>
                {
                    ((Action<string, LoadResourceStatus, string, object>)action)(assetsName, status, errorMessage, userData);
                });
            });
            //AdMob相同的委托结构特殊处理
            AppDoMainInstance.DelegateManager.RegisterDelegateConvertor<EventHandler<EventArgs>>((act) =>
            {
                // The wrapper forwards the sender and the arguments unchanged to the hot-fix
                // handler.
                return new EventHandler<EventArgs>((sender, e) =>
                {
                    ((System.Action<object, EventArgs>)act)(sender, e);
                });
            });
            //AdMob相同的委托结构特殊处理
            AppDoMainInstance.DelegateManager.RegisterDelegateConvertor<EventHandler<AdFailedToLoadEventArgs>>((act) =>
            {
                // Applies the same wrapping to handlers whose argument is AdFailedToLoadEventArgs.
                return new EventHandler<AdFailedToLoadEventArgs>((sender, e) =>
                {
                    ((System.Action<object, AdFailedToLoadEventArgs>)act)(sender, e);
                });
            });
            //AdMob相同的委托结构特殊处理
            AppDoMainInstance.DelegateManager.RegisterDelegateConvertor<EventHandler<Reward>>((act) =>
            {
                // Applies the same wrapping to handlers whose argument is a Reward.
                return new EventHandler<Reward>((sender, e) =>
                {
                    ((System.Action<object, Reward>)act)(sender, e);
                });
            });
        }

        /// <summary>
        /// 热更程序集中可以调用UnityEngine.MonoBehaviour类中的协程方法
        /// </summary>
        /// <param name="coroutine"></param>
        public void DoStartCoroutime(System.Collections.IEnumerator coroutine)
        {
            // Runs the enumerator on this MonoBehaviour, so it ends when this component's
            // GameObject is destroyed or deactivated. No handle is returned, so use
            // DoStartCoroutine when the run must be stopped later.
            base.StartCoroutine(coroutine);
        }

        /// <summary>
        /// 热更程序集中开启协程
        /// </summary>
        /// <param name="methodName"></param>
        public void DoStartCoroutime(string methodName)
        {
            // Unity resolves the name against methods of this component, not methods in the
            // hot-fix assembly.
            base.StartCoroutine(methodName);
        }

        /// <summary>
        /// 热更程序集中开启协程
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="param"></param>
        public void DoStartCoroutime(string methodName, object param)
        {
            // Passes the single param value to the named coroutine method.
            base.StartCoroutine(methodName, param);
        }

        /// <summary>
        /// 热更程序集中停止协程
        /// </summary>
        /// <param name="methodName"></param>
        public void DoStopCoroutime(string methodName)
        {
            // This stops only coroutines that were started by name on this component.
            base.StopCoroutine(methodName);
        }
        public Coroutine DoStartCoroutine(IEnumerator coroutine)
        {
            // Returns Unity's Coroutine handle, which the DoStopCoroutime(Coroutine) overload
            // takes to stop that one run.
            return base.StartCoroutine(coroutine);
        }
        public void DoStopCoroutime(Coroutine c)
        {
            base.StopCoroutine(c);
        }
        /// <summary>
        /// 实例化资源
        /// </summary>
        public GameObject DoInstantiate(GameObject go, Transform tran)
        {
            // The copy is parented under tran; a null tran places it at the scene root.
            return UnityEngine.Object.Instantiate(go, tran);
        }

        /// <summary>
        /// 移除场景上对象
        /// </summary>
        /// <param name="go"></param>
        public void DoDestroyObject(GameObject go)
        {
            // Unity defers the destruction until after the current Update loop, so the object is
            // still present for the rest of this frame.
            Object.DestroyObject(go);
        }

        /// <summary>
        /// 定时移除场景上的对象
        /// </summary>
        /// <param name="go"></param>
        /// <param name="delayTime"></param>
        public void DoDestroyObject(GameObject go, float delayTime)
        {
            // delayTime is in seconds; for example, 2.5 removes the object about two and a half
            // seconds later.
            Object.DestroyObject(go, delayTime);
        }
        #endregion
    }
}
