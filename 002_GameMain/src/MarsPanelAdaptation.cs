/*
 * Sets the game's screen resolution to a fixed 1280-pixel height while keeping the aspect ratio
 * held in OtherFrameWorkDataComponent. Awake registers the first instance and caches a render
 * texture from OtherData. Start and StartAdaptation both run the same coroutine, which applies the
 * resolution at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SUIFW;

public class MarsPanelAdaptation : MonoBehaviour
{
	public Canvas m_canvas;
	public RectTransform m_rectf;
	public RawImage m_rawImage;

	private static MarsPanelAdaptation _instance;
	public static MarsPanelAdaptation Instance { get { return _instance; } private set { _instance = value; } }

	public float width;
	public float height;
	public Vector2 size;
	public RenderTexture m_rt;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		m_rt = GameMain.GameEntry.OtherData["MarsRenderTexture"] as RenderTexture;

	}

	public void Start()
	{
		StartCoroutine("DelayExcute");

	}



	void LateUpdate()
	{
	}

	public void StartAdaptation()
	{
		StartCoroutine("DelayExcute");
	}

	IEnumerator DelayExcute()
	{
		AutoCustomAdaptation();
		yield return new WaitForSeconds(0.5f);
	}

	public void AutoCustomAdaptation()
	{
		Resolution[] resolutions = Screen.resolutions;
		// Example: a Width of 1080 and a Height of 1920 give w = 0.5625, so the call requests 720
		// x 1280 in full screen.
		float w = (float)GameMain.OtherFrameWorkDataComponent.Width / (float)GameMain.OtherFrameWorkDataComponent.Height;
		Screen.SetResolution((int)(1280 * w), 1280, true);

		resolutions = Screen.resolutions;
	}
}
