/*
 * Holds a scene-wide reference to a black and a white full-screen image and lets callers show or
 * hide each one by toggling its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlackUIForm : MonoBehaviour
{
    public static BlackUIForm Instance { get; private set; }
    public Image m_imageBlack;
	public Image m_imageWhite;
	public GameObject m_goLoading;


	private void Awake()
    {
        // The first instance wins; later ones keep running but never replace it.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    private void Start()
    {
    }

    public bool ShowOrHideBlackUI
    {
        get { return m_imageBlack.gameObject.activeSelf; }
        set { m_imageBlack.gameObject.SetActive(value); }
    }
    public bool ShowOrHideWhiteUI
    {
        get { return m_imageWhite.gameObject.activeSelf; }
        set { m_imageWhite.gameObject.SetActive(value); }
    }

}
