/*
 * Failure pop-up for the boss scene. Opening it restarts a half-second scale-in and asks the
 * player controller to hide the boss after half a second. The close button and the inherited
 * closeEvent both unload the boss scene through MainUIForm, while the ads button handler does
 * nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SUIFW;

public class GameFailUIForm : BaseUIForm
{
	public Image m_imageMask;
    private static GameFailUIForm _instance;

    public static GameFailUIForm Current
    {
        get { return _instance; }
    }
    public Button closeButton;
    public Button adsButton;


    public void OnClickedGameFailAdmobButton()
    {
        GameMain.GameEntry.MyAdmobComponent.OnClickedGameFailAdmobButton(this);
    }

    private GameFailUIForm()
    {

    }
    // Use this for initialization
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
    }

    void Start()
    {
		UtilsUGUI.SetOnClick(closeButton.gameObject, Cloce);
		UtilsUGUI.SetOnClick(adsButton.gameObject, AdsButtonClick);
		closeEvent = Cloce;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void AdsButtonClick(GameObject go)
    {
    }

    public void Close2(GameObject go)
    {
        CloseUIForm();
    }
    public void Cloce(GameObject go)
    {
        MainUIForm.Current.UnLoadBossScene();
    }


    public override void Display()
    {
        base.Display();
        //播放弹出动画
        StopCoroutine("ExcuteShow");
        StartCoroutine("ExcuteShow");
        GameMain.PlayerController.Instance?.ExcuteDelayHideBoss(0.5f);
    }

    IEnumerator ExcuteShow()
    {
        m_imageMask.gameObject.SetActive(true);
        float percent = 0f;
        float startTime = Time.time;
        // Scale follows elapsed time over 0.5 s, e.g. 0.25 s in gives half size; Lerp clamps, so
        // the last pass leaves the scale at one. The mask is shown only while this loop runs.
        while (percent <= 1f)
        {
            percent = (Time.time - startTime) / 0.5f;
            transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, percent);
            yield return 0;
        }

        m_imageMask.gameObject.SetActive(false);
    }
}
