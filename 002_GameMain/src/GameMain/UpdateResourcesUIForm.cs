/*
 * Displays resource update progress. SetEvent subscribes or unsubscribes OnUpdateResources for
 * update progress events on GameEntry.Event. On each event, the handler formats the file count as
 * "done/total", the byte sizes through TransferDataSize, and a percentage from the byte ratio. It
 * writes them with SetText and moves the slider to the same ratio. ShowOrHide toggles the overlay
 * and clears every field.
 */
using GameFramework.Event;
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace GameMain
{
    public class UpdateResourcesUIForm : MonoBehaviour
    {
        public static UpdateResourcesUIForm Instance { get; private set; }

        [SerializeField] private GameObject m_goMask;

        /// <summary>
        /// 进度条
        /// </summary>
        [SerializeField] private Slider m_slider;

        /// <summary>
        /// /个数
        /// </summary>
        [SerializeField] private Text m_txtNeedUpdateCout;

        /// <summary>
        /// /总大小
        /// </summary>
        [SerializeField] private Text m_txtNeedUpdateSize;
        /// <summary>
        /// /当前大小
        /// </summary>
        [SerializeField] private Text m_txtUpdatedSize;

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
        }

        public void ShowOrHide(bool value)
        {
            m_goMask.SetActive(value);
            m_slider.value = 0f;
            m_txtNeedUpdateCout.text = "";
            m_txtNeedUpdateSize.text = "";
            m_txtUpdatedSize.text = "";
        }

        /// <summary>
        /// 设置订阅
        /// </summary>
        public void SetEvent(bool value)
        {
            // Subscribe and unsubscribe pass the same method, so SetEvent(false) removes exactly
            // the handler that SetEvent(true) added.
            if (value)
            {
                GameEntry.Event.Subscribe(UpdateResourcesProcessEventArgs.EventId, OnUpdateResources);
            }
            else
            {
                GameEntry.Event.Unsubscribe(UpdateResourcesProcessEventArgs.EventId, OnUpdateResources);
            }
        }

        /// <summary>
        ///  设置文本
        /// </summary>
        public void SetText(string countText, string sizeText, string progressText)
        {
            m_txtNeedUpdateCout.text = countText;
            m_txtNeedUpdateSize.text = sizeText;
            m_txtUpdatedSize.text = progressText;
        }

        private void OnUpdateResources(object sender, GameEventArgs e)
        {
            // A null argument casts to null and is skipped by the check below.
            UpdateResourcesProcessEventArgs ne = (UpdateResourcesProcessEventArgs)e;
            if (ne != null)
            {
                string countText = $"{ne.CurrentUpdatedResourcesTotalCount}/{ne.NeedUpdateResourcesTotalCount.ToString()}"; //需要更新的文件个数

                string sizeText = GetFileSize(ne.CurrentUpdatedResourcesTotalSize, ne.NeedUpdateResourcesTotalSize);

                // Progress is measured in bytes, not in file count. For example, 5 MB of 20 MB
                // gives 0.25, shown as "25.0 %". A zero total makes this float division give NaN
                // or infinity rather than throw.
                float value = (float)ne.CurrentUpdatedResourcesTotalSize / (float)ne.NeedUpdateResourcesTotalSize;
                string progressText = (value * 100f).ToString("0.0") + " %"; //用百分比来表示当前更新进度


                SetText(countText, sizeText, progressText);
                m_slider.value = value;
            }
        }


        string GetFileSize(long current, long all)
        {
            return TransferDataSize(current) + " / " + TransferDataSize(all);
        }
        /// <summary>
        /// Picks the largest unit whose range the size falls in, using 1024 steps, with two
        /// decimals. For example, 500 gives "500.00 B", 1536 gives 1536/1024 = "1.50 KB", and
        /// 3145728 gives "3.00 MB".
        /// </summary>
        string TransferDataSize(long size)
        {
            string fileSize = "";
            if (size < 1024)
            {
                fileSize = size.ToString("0.00") + " B";
            }
            else if (size < 1024 * 1024)
            {
                fileSize = (size / 1024f).ToString("0.00") + " KB";
            }
            else if (size < 1024 * 1024 * 1024)
            {
                fileSize = (size / 1024f / 1024f).ToString("0.00") + " MB";
            }
            else
            {
                // Sizes of 1024³ bytes and above stay in GB, since there is no larger unit.
                fileSize = (size / 1024f / 1024f / 1024f).ToString("0.00") + " GB";
            }
            return fileSize;
        }
    }
}
