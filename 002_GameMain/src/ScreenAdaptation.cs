/*
 * Switches the CanvasScaler every frame to match width on screens narrower than 9:16 and height
 * otherwise, and shows a black object on start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenAdaptation : MonoBehaviour
{
    public static ScreenAdaptation Instance { get; private set; }
    public GameObject m_goBlack;
    public CanvasScaler m_canvasS;

    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        if (m_goBlack != null)
        {
            m_goBlack?.SetActive(true);
        }
    }
    void Update()
    {
        //是iPhoneX
        if ((float)Screen.width / Screen.height < 0.5625f)
        {
            // For example, 1125×2436 gives about 0.46, which is below 0.5625 (9÷16), so the scaler
            // matches width.
            m_canvasS.matchWidthOrHeight = 0;
        }
        else
        {
            m_canvasS.matchWidthOrHeight = 1;
        }
    }
}
