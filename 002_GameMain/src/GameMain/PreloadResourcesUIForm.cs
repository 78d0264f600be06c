/*
 * Shows a loading overlay with a slider, a tip line and a number readout. ShowOrHide toggles the
 * overlay and resets all three. SetProgress takes a fraction and writes it both to the slider and,
 * multiplied by 100, to the readout.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
namespace GameMain
{
    public class PreloadResourcesUIForm : MonoBehaviour
    {
        public static PreloadResourcesUIForm Instance { get; private set; }

        [SerializeField] private GameObject m_goMask;

        /// <summary>
        /// 进度条
        /// </summary>
        [SerializeField] private Slider m_slider;

        /// <summary>
        /// 提示
        /// </summary>
        [SerializeField] private Text  m_txtTip;

        [SerializeField] private Text m_txtUpdatedProgress; 

        /// <summary>
        /// Reads and writes the label text directly, with no copy kept.
        /// </summary>
        public string Tip { get => m_txtTip.text; set => m_txtTip.text = value; }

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
            Tip = "";
            m_txtUpdatedProgress.text = "";
            m_slider.value = 0f;
        }

        public void SetProgress(float value)
        {
            // 0.375 shows "37.5", with no percent sign added.
            m_txtUpdatedProgress.text = (value*100f).ToString("0.0");
            m_slider.value = value;
        }
    }

}
