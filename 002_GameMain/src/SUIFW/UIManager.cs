using System.Collections.Generic;
using UnityEngine;

namespace SUIFW
{
    /// <summary>
    /// Shows and closes the UI forms. It builds the UI root from the Resources view "Canvas" (nodes
    /// Normal, Fixed and PopUp, the mask UIMaskPanel under PopUp), loads each form the first time it
    /// is shown from Resources "UIForms/name" and keeps it. A form with show mode Normal is shown
    /// beside the others; a ReverseChange form is pushed on _StaCurrentUIForms and, when closed, is
    /// hidden and the form below becomes the top again. The mask stands behind the top form when
    /// that form is an ImPenetrable pop-up.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        /// <summary>
        /// Resources path of the UI root view.
        /// </summary>
        private const string CanvasPath = "Canvas";
        /// <summary>
        /// Resources folder of the UI form views.
        /// </summary>
        private const string UIFormsPath = "UIForms/";
        private const string NormalNode = "Normal";
        private const string FixedNode = "Fixed";
        private const string PopUpNode = "PopUp";
        private const string MaskNode = "UIMaskPanel";

        private static UIManager _Instance = null;

        /// <summary>
        /// Every form loaded so far, by name.
        /// </summary>
        private Dictionary<string, BaseUIForm> _DicALLUIForms = new Dictionary<string, BaseUIForm>();

        /// <summary>
        /// The shown forms of show mode Normal, by name.
        /// </summary>
        private Dictionary<string, BaseUIForm> _DicCurrentShowUIForms = new Dictionary<string, BaseUIForm>();

        /// <summary>
        /// The form stack of the ReverseChange forms; the last element is the top form.
        /// </summary>
        public List<BaseUIForm> _StaCurrentUIForms = new List<BaseUIForm>();

        private Transform _TraCanvasTransform = null;
        private Transform _TraNormal = null;
        private Transform _TraFixed = null;
        private Transform _TraPopUp = null;
        private GameObject _GoMask = null;

        /// <summary>
        /// The manager, created with the UI root on first use.
        /// </summary>
        public static UIManager GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new GameObject("_UIManager").AddComponent<UIManager>();
            }
            return _Instance;
        }

        void Awake()
        {
            InitRootCanvas();
        }

        /// <summary>
        /// Loads the UI root and finds its nodes; the root and the manager outlive scene loads.
        /// </summary>
        private void InitRootCanvas()
        {
            if (_TraCanvasTransform != null)
            {
                return;
            }
            GameObject goCanvas = ResourcesMgr.GetInstance().LoadAsset(CanvasPath, false);
            if (goCanvas == null)
            {
                Debug.LogError("UIManager: the UI root view \"" + CanvasPath + "\" is missing.");
                return;
            }
            goCanvas.name = CanvasPath;
            _TraCanvasTransform = goCanvas.transform;
            _TraNormal = Helper.FindTheChildNode(goCanvas, NormalNode);
            _TraFixed = Helper.FindTheChildNode(goCanvas, FixedNode);
            _TraPopUp = Helper.FindTheChildNode(goCanvas, PopUpNode);
            Transform traMask = Helper.FindTheChildNode(goCanvas, MaskNode);
            if (traMask != null)
            {
                _GoMask = traMask.gameObject;
                _GoMask.SetActive(false);
            }
            transform.SetParent(_TraCanvasTransform, false);
            DontDestroyOnLoad(goCanvas);
        }

        #region 窗体的显示与关闭

        /// <summary>
        /// 显示（打开）UI窗体
        /// </summary>
        public void ShowUIForms(string uiFormName)
        {
            if (string.IsNullOrEmpty(uiFormName))
            {
                return;
            }
            BaseUIForm baseUIForm = GetOrLoadUIForm(uiFormName);
            if (baseUIForm == null)
            {
                return;
            }
            switch (baseUIForm.CurrentUIType.UIForms_ShowMode)
            {
                case UIFormShowMode.ReverseChange:
                    PushUIForm(baseUIForm);
                    break;
                default:
                    ShowBeside(uiFormName, baseUIForm);
                    break;
            }
        }

        /// <summary>
        /// 关闭（返回上一个）窗体
        /// </summary>
        public void CloseUIForms(string uiFormName)
        {
            if (string.IsNullOrEmpty(uiFormName))
            {
                return;
            }
            BaseUIForm baseUIForm;
            if (_DicALLUIForms.TryGetValue(uiFormName, out baseUIForm) && baseUIForm != null)
            {
                CloseUIForm(baseUIForm);
            }
        }

        /// <summary>
        /// Closes the given form at once: off the shown forms or off the stack, hidden; when it was
        /// the top form, the form below is shown as the top again. A form not shown is left alone.
        /// </summary>
        internal void CloseUIForm(BaseUIForm baseUIForm)
        {
            string uiFormName = NameOf(baseUIForm);
            if (uiFormName == null)
            {
                // A form this manager did not load (placed in a scene) just hides.
                baseUIForm.Hiding();
                return;
            }
            if (_DicCurrentShowUIForms.Remove(uiFormName))
            {
                baseUIForm.Hiding();
                return;
            }
            int index = _StaCurrentUIForms.IndexOf(baseUIForm);
            if (index < 0)
            {
                return;
            }
            bool wasTop = index == _StaCurrentUIForms.Count - 1;
            _StaCurrentUIForms.RemoveAt(index);
            for (int i = index; i < _StaCurrentUIForms.Count; i++)
            {
                _StaCurrentUIForms[i].orderInLayer = i + 1;
            }
            RefreshMask();
            baseUIForm.Hiding();
            if (wasTop && _StaCurrentUIForms.Count > 0)
            {
                _StaCurrentUIForms[_StaCurrentUIForms.Count - 1].Redisplay();
            }
        }

        /// <summary>
        /// Closes the top form of the stack the way its own close does (what the mask calls).
        /// </summary>
        public void CloseTopUI()
        {
            RemoveDestroyedForms();
            if (_StaCurrentUIForms.Count > 0)
            {
                _StaCurrentUIForms[_StaCurrentUIForms.Count - 1].Close();
            }
        }

        /// <summary>
        /// Closes every form on the stack at once, the top first, so only the forms shown beside them
        /// (the main form) stay.
        /// </summary>
        public void CloseOtherWindow()
        {
            RemoveDestroyedForms();
            List<BaseUIForm> stacked = new List<BaseUIForm>(_StaCurrentUIForms);
            for (int i = stacked.Count - 1; i >= 0; i--)
            {
                CloseUIForm(stacked[i]);
            }
        }

        #endregion

        #region 窗体的查询

        /// <summary>
        /// Whether a form of type T is shown, beside the others or on the stack.
        /// </summary>
        public bool IsWindowShowing<T>() where T : BaseUIForm
        {
            foreach (BaseUIForm baseUIForm in _DicCurrentShowUIForms.Values)
            {
                if (baseUIForm != null && baseUIForm is T && baseUIForm.gameObject.activeSelf)
                {
                    return true;
                }
            }
            foreach (BaseUIForm baseUIForm in _StaCurrentUIForms)
            {
                if (baseUIForm != null && baseUIForm is T && baseUIForm.gameObject.activeSelf)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Whether the top form is of type T: the top of the stack, or with an empty stack a shown
        /// form of show mode Normal.
        /// </summary>
        public bool IsWindowTop<T>() where T : BaseUIForm
        {
            RemoveDestroyedForms();
            if (_StaCurrentUIForms.Count > 0)
            {
                return _StaCurrentUIForms[_StaCurrentUIForms.Count - 1] is T;
            }
            foreach (BaseUIForm baseUIForm in _DicCurrentShowUIForms.Values)
            {
                if (baseUIForm != null && baseUIForm is T && baseUIForm.gameObject.activeSelf)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 显示栈中窗体的数量
        /// </summary>
        public int ShowCurrentStackUIFormsCount()
        {
            return _StaCurrentUIForms.Count;
        }

        /// <summary>
        /// 显示当前窗体（非栈）的数量
        /// </summary>
        public int ShowCurrentUIFormsCount()
        {
            return _DicCurrentShowUIForms.Count;
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// The kept form of that name, or the form loaded now from Resources "UIForms/name" and
        /// placed under the node its UIForms_Type names.
        /// </summary>
        private BaseUIForm GetOrLoadUIForm(string uiFormName)
        {
            BaseUIForm baseUIForm;
            if (_DicALLUIForms.TryGetValue(uiFormName, out baseUIForm) && baseUIForm != null)
            {
                return baseUIForm;
            }
            GameObject goUIForm = ResourcesMgr.GetInstance().LoadAsset(UIFormsPath + uiFormName, false);
            if (goUIForm == null)
            {
                Debug.LogError("UIManager: no UI form view \"" + UIFormsPath + uiFormName + "\".");
                return null;
            }
            baseUIForm = goUIForm.GetComponent<BaseUIForm>();
            if (baseUIForm == null)
            {
                Debug.LogError("UIManager: \"" + uiFormName + "\" has no BaseUIForm component.");
                Destroy(goUIForm);
                return null;
            }
            Transform parent = _TraNormal;
            switch (baseUIForm.CurrentUIType.UIForms_Type)
            {
                case UIFormType.Fixed:
                    parent = _TraFixed;
                    break;
                case UIFormType.PopUp:
                    parent = _TraPopUp;
                    break;
            }
            if (parent != null)
            {
                goUIForm.transform.SetParent(parent, false);
            }
            _DicALLUIForms[uiFormName] = baseUIForm;
            return baseUIForm;
        }

        /// <summary>
        /// Shows a form of show mode Normal beside the others.
        /// </summary>
        private void ShowBeside(string uiFormName, BaseUIForm baseUIForm)
        {
            if (_DicCurrentShowUIForms.ContainsKey(uiFormName))
            {
                // Already shown; a form hidden from outside is shown again.
                if (!baseUIForm.gameObject.activeSelf)
                {
                    baseUIForm.Display();
                }
                return;
            }
            _DicCurrentShowUIForms[uiFormName] = baseUIForm;
            baseUIForm.Display();
        }

        /// <summary>
        /// Pushes a ReverseChange form on the stack (a form already there moves to the top); the old
        /// top stays beneath it.
        /// </summary>
        private void PushUIForm(BaseUIForm baseUIForm)
        {
            RemoveDestroyedForms();
            _StaCurrentUIForms.Remove(baseUIForm);
            if (_StaCurrentUIForms.Count > 0)
            {
                _StaCurrentUIForms[_StaCurrentUIForms.Count - 1].Freeze();
            }
            _StaCurrentUIForms.Add(baseUIForm);
            baseUIForm.orderInLayer = _StaCurrentUIForms.Count;
            baseUIForm.transform.SetAsLastSibling();
            RefreshMask();
            baseUIForm.Display();
        }

        /// <summary>
        /// Puts the mask just behind the top form when it is an ImPenetrable pop-up, else hides it.
        /// </summary>
        private void RefreshMask()
        {
            if (_GoMask == null)
            {
                return;
            }
            BaseUIForm top = _StaCurrentUIForms.Count > 0 ? _StaCurrentUIForms[_StaCurrentUIForms.Count - 1] : null;
            if (top != null && top.CurrentUIType.UIForms_Type == UIFormType.PopUp
                && top.CurrentUIType.UIForm_LucencyType == UIFormLucenyType.ImPenetrable)
            {
                if (_GoMask.transform.parent != top.transform.parent)
                {
                    _GoMask.transform.SetParent(top.transform.parent, false);
                }
                _GoMask.transform.SetAsLastSibling();
                top.transform.SetAsLastSibling();
                _GoMask.SetActive(true);
            }
            else
            {
                _GoMask.SetActive(false);
            }
        }

        /// <summary>
        /// The name a form was loaded under, or null.
        /// </summary>
        private string NameOf(BaseUIForm baseUIForm)
        {
            foreach (KeyValuePair<string, BaseUIForm> item in _DicALLUIForms)
            {
                if (item.Value == baseUIForm)
                {
                    return item.Key;
                }
            }
            return null;
        }

        /// <summary>
        /// Drops forms destroyed with their scene from the stack.
        /// </summary>
        private void RemoveDestroyedForms()
        {
            _StaCurrentUIForms.RemoveAll(baseUIForm => baseUIForm == null);
        }

        #endregion
    }
}
