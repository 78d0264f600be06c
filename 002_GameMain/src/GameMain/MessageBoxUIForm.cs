/*
 * Queues message boxes and shows them one at a time, oldest first. AddMessageBoxDataAndShow clamps
 * the mode, optionally resolves the title and message through CustomParseLanguage, appends an
 * entry to a linked list and calls ShowMessageBox, which draws the front entry. Each click handler
 * runs the front entry's callback with its user data, removes that entry, clears the texts, hides
 * the inner mask and calls ShowMessageBox again after 0.3 s. ShowMessageBox then shows the next
 * entry, or hides the outer mask once the list is empty. Instance is set by the first Awake only.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace GameMain
{
    public class MessageBoxUIForm : MonoBehaviour
    {
        public static MessageBoxUIForm Instance { get; private set; }

        [SerializeField] private GameObject m_goMaskMaster;
        [SerializeField] private GameObject m_goMask;

        [SerializeField] private Text m_txtTitle;
        [SerializeField] private Text m_txtMesage;
        [SerializeField] private Text m_txtConfigButton1;
        [SerializeField] private Text m_txtConfigButton2;
        [SerializeField] private Text m_txtCancleButton;

        [SerializeField] private GameObject m_goMode1;
        [SerializeField] private GameObject m_goMode2;

        /// <summary>
        /// Holds every entry not yet closed; the front entry is the one on screen.
        /// </summary>
        private LinkedList<MeesageData> MessageBoxQueue = new LinkedList<MeesageData>();

        /// <summary>
        /// Scratch slot that each method reassigns before use, to the new entry or to the front
        /// entry.
        /// </summary>
        private MeesageData CurrentMessageData;

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
        }

        /// <summary>
        /// 数据
        /// </summary>
        /// <param name="mode">1 代表只存在确认按钮，2代表既存在确定按钮也存在取消按钮</param>
        public void AddMessageBoxDataAndShow(int mode, string title, string message, Action<object> config = null,
            object configUserData = null, Action<object> cancle = null, object cancleUserData = null,
            bool useLocalLanguage = false
        )
        {

            m_goMaskMaster.SetActive(true);

            // A mode outside the Confirm..ConfirmCancel range is pulled to the nearer end.
            mode = Mathf.Clamp(mode, MessageBoxType.Confirm, MessageBoxType.ConfirmCancel);

            // Title and message are language keys only when useLocalLanguage is set; otherwise they
            // are the text to show as it is (a purchase failure reason has no key).
            if (useLocalLanguage)
            {
                title = CustomParseLanguage.GetLanguage(title);
                message = CustomParseLanguage.GetLanguage(message);
            }

            // ShowMessageBox sets these panels again from the front entry. This setting therefore
            // lasts only when the new entry is itself the front one.
            switch (mode)
            {
                case MessageBoxType.Confirm:
                    m_goMode1.SetActive(true);
                    m_goMode2.SetActive(false);
                    break;
                case MessageBoxType.ConfirmCancel:
                    m_goMode1.SetActive(false);
                    m_goMode2.SetActive(true);
                    break;
            }

            CurrentMessageData = new MeesageData()
            {
                Title = title,
                Message = message,
                Config = config,
                Cancle = cancle,
                ConfigUserData = configUserData,
                CancleUserData = cancleUserData,
                Mode = mode
            };
            // The entry goes to the back of the queue; the box shows the front entry, so an entry
            // added while older ones wait is shown when its turn comes.
            MessageBoxQueue.AddLast(CurrentMessageData);

            Debug.LogError($"添加消息盒子  {MessageBoxQueue.Count}");

            // The button labels are always looked up as language keys, whatever useLocalLanguage
            // says.
            m_txtConfigButton1.text = CustomParseLanguage.GetLanguage("MessageBox.Config");
            m_txtConfigButton2.text = CustomParseLanguage.GetLanguage("MessageBox.Config");
            m_txtCancleButton.text = CustomParseLanguage.GetLanguage("MessageBox.Cancle");
            ShowMessageBox();
        }



        /// <summary>
        /// The click handlers call this method by its name through Invoke, so renaming it would
        /// stop queued entries from appearing. If an entry is added during the 0.3 s gap, this runs
        /// at once, and the delayed call later just redraws the same front entry.
        /// </summary>
        void ShowMessageBox()
        {
            Debug.LogError($"显示消息盒子  {MessageBoxQueue.Count}");
            if (MessageBoxQueue.Count > 0)
            {
                CurrentMessageData = MessageBoxQueue.First.Value;
                if (CurrentMessageData != null)
                {
                    m_txtTitle.text = CurrentMessageData.Title;
                    m_txtMesage.text = CurrentMessageData.Message;
                    m_goMask.SetActive(true);

                    switch (CurrentMessageData.Mode)
                    {
                        case MessageBoxType.Confirm:
                            m_goMode1.SetActive(true);
                            m_goMode2.SetActive(false);
                            break;
                        case MessageBoxType.ConfirmCancel:
                            m_goMode1.SetActive(false);
                            m_goMode2.SetActive(true);
                            break;
                    }
                }
            }
            else if (MessageBoxQueue.Count == 0)
            {
                m_goMaskMaster.SetActive(false);
            }

        }




        public void OnClickedConfig()
        {
            // The callback runs before RemoveFirst. A callback that adds a message box appends
            // behind the entry being closed, so the new box shows about 0.3 s later, after this
            // entry is removed.
            CurrentMessageData = MessageBoxQueue.First.Value;
            CurrentMessageData?.Config?.Invoke(CurrentMessageData.ConfigUserData);
            MessageBoxQueue.RemoveFirst();
            m_txtTitle.text = "";
            m_txtMesage.text = "";
            m_goMask.SetActive(false);

            Invoke("ShowMessageBox", 0.3f);
        }

        public void OnClickedCancle()
        {
            CurrentMessageData = MessageBoxQueue.First.Value;
            CurrentMessageData?.Cancle?.Invoke(CurrentMessageData.CancleUserData);

            MessageBoxQueue.RemoveFirst();
            m_txtTitle.text = "";
            m_txtMesage.text = "";
            m_goMask.SetActive(false);
            Invoke("ShowMessageBox", 0.3f);
        }





        /// <summary>
        /// One queued box: its texts, its clamped mode, and the callback and user data for each
        /// button.
        /// </summary>
        public class MeesageData
        {
            public Action<object> Config;
            public Action<object> Cancle;

            public object ConfigUserData;
            public object CancleUserData;

            public string Title;
            public string Message;

            public int Mode;
        }
    }
}
