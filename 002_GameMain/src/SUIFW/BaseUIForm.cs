using System;
using UnityEngine;

namespace SUIFW
{
    /// <summary>
    /// Base of every UI form that UIManager shows. A form sets CurrentUIType in its Awake; UIManager
    /// calls Display when it shows the form, Hiding when it closes it, Freeze when another form is
    /// stacked over it and Redisplay when that form closes again.
    /// </summary>
    public class BaseUIForm : MonoBehaviour
    {
        /// <summary>
        /// The layer of this form: its place on the form stack (1 for the lowest), 0 for a form shown
        /// beside the stack. UIManager sets it before Display; the form lifts its canvases by ten
        /// times this value so a form draws over the ones below it.
        /// </summary>
        [System.NonSerialized]
        public int orderInLayer;

        private UIType _CurrentUIType = new UIType();

        /// <summary>
        /// The close handler of this form (usually its animated close). Close runs it, so the back
        /// key and the mask close the form the same way its own close button does.
        /// </summary>
        public Action<GameObject> closeEvent;

        /// <summary>
        /// 当前窗体的类型
        /// </summary>
        public UIType CurrentUIType
        {
            get { return _CurrentUIType; }
            set { _CurrentUIType = value; }
        }

        #region 窗体的状态

        /// <summary>
        /// 显示状态
        /// </summary>
        public virtual void Display()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// 隐藏状态
        /// </summary>
        public virtual void Hiding()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Shown again when the form stacked over it has closed.
        /// </summary>
        public virtual void Redisplay()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Another form is stacked over this one; it stays on screen beneath it.
        /// </summary>
        public virtual void Freeze()
        {
            gameObject.SetActive(true);
        }

        #endregion

        #region 封装子类常用的方法

        /// <summary>
        /// 打开UI窗体
        /// </summary>
        public void OpenUIForm(string uiFormName)
        {
            UIManager.GetInstance().ShowUIForms(uiFormName);
        }

        /// <summary>
        /// Closes this form at once (no animation) through UIManager.
        /// </summary>
        public void CloseUIForm()
        {
            UIManager.GetInstance().CloseUIForm(this);
        }

        /// <summary>
        /// The form's own close: runs closeEvent when the form has set one (with a null button),
        /// otherwise closes the form at once.
        /// </summary>
        public void Close()
        {
            if (closeEvent != null)
            {
                closeEvent(null);
            }
            else
            {
                CloseUIForm();
            }
        }

        #endregion
    }
}
