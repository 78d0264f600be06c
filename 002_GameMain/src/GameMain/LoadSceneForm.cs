/*
 * A loading-screen singleton. Every frame it spins a progress transform, and every twelfth frame
 * it moves which spinner node is hidden. ShowOrHide clears the tip, percent text and slider, and
 * toggles both the mask and a loading object on BlackUIForm. SetProgress expects a fraction from 0
 * to 1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameMain
{
    public class LoadSceneForm : MonoBehaviour
    {
        public static LoadSceneForm Instance { get; private set; }


        [SerializeField] private GameObject m_goMask;

        [SerializeField] private Slider m_slider;
        [SerializeField] private Text m_txtTip;
        [SerializeField] private Text m_txtUpdatedProgress;

        public string Tip
        {
            get { return m_txtTip.text; }
            set { m_txtTip.text = value; }
        }

        public Transform m_tfProgress;


        public float m_rotateSpeed;


        public GameObject[] m_nodes; //转圈Ui

        private int Index = 0;

        private int count = 0;

        public void Update()
        {
            // The speed is scaled by Time.deltaTime, so m_rotateSpeed means degrees per second
            // whatever the frame rate.
            m_tfProgress.Rotate(0, 0, -m_rotateSpeed * Time.deltaTime);

            // count is compared before it is incremented, so the block runs when the old value is
            // 11, which is once every 12 calls.
            if (count++ > 10)
            {
                count = 0;

                for (int i = 0; i < m_nodes.Length; i++)
                {
                    m_nodes[i].SetActive(true);
                }

                // The loop above re-shows every node, and then one node is hidden. With 4 nodes,
                // Index goes 1, 2, 3, 0, so the hidden gap steps around the ring.
                Index++;
                if (Index > (m_nodes.Length - 1))
                {
                    Index = 0;
                }


                m_nodes[Index].SetActive(false);
            }
        }


        private void Awake()
        {
            // Only the first instance to wake becomes Instance. Later instances leave it
            // unchanged.
            if (Instance == null)
            {
                Instance = this;
            }
        }


        //显示和隐藏
        public void ShowOrHide(bool value)
        {
            m_goMask.SetActive(value);
            Tip = "";
            m_txtUpdatedProgress.text = "";
            m_slider.value = 0;
            
            // BlackUIForm.Instance must already be set when this is called.
            BlackUIForm.Instance.m_goLoading.SetActive(value);
        }

        public void SetProgress(float value)
        {
            // Given 0.456, this shows "45.6", with no percent sign.
            m_txtUpdatedProgress.text = (value * 100f).ToString("0.0");
            m_slider.value = value;
        }
    }
}
