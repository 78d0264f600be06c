/*
 * A popup that shows the game's car list in a dynamic list renderer and animates two background
 * layers in and out. Awake registers the first instance as Current, sets popup display modes,
 * wires the select handler and captures GameControl's car list. Start hooks the close button and
 * resets the scroll to the top one frame later. Tween opens the form: it calls the main form's
 * Top(true), scales both backgrounds up from zero and passes the cars to the list. Closing calls
 * Top(false) and plays the scaling in reverse before closing the form.
 */
using DG.Tweening;
using Newtonsoft.Json;
using SUIFW;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

public class IllustrationUIForm : BaseUIForm
{
    private static IllustrationUIForm _instance;
    public static IllustrationUIForm Current
    {
        get
        {
            return _instance;
        }
    }

    public Transform bg;
    public Transform bg1;
    public GameObject item;
    public Button closeBtn;
    public Transform itemParent;
    public ScrollRect scrollRect;

    private IllustrationUIForm() { }
    void Awake()
    {
        // Only the first instance is kept, so Current keeps pointing at it even if another
        // instance wakes later.
        if (_instance == null)
        {
            _instance = this;
        }
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
        m_Dl.InitRendererList(OnSelectHandler, null);
        cars = GameControl.Instance.cars;
    }

    public void OnEnable()
    {
       
    }

    void Start()
    {
        StartCoroutine(RollBACK());
        UtilsUGUI.SetOnClick(closeBtn.gameObject, Cloce);
        closeEvent = Cloce;
    }

    IEnumerator RollBACK()
    {
        // Waits one frame before moving the scroll position; a vertical normalized value of 1 is
        // the top.
        yield return 0;
        scrollRect.verticalNormalizedPosition = 1;
    }
    [HideInInspector]
    public DynamicInfinityListRenderer m_Dl;
    private void OnSelectHandler(DynamicInfinityItem item)
    {
        print("on select " + item);
    }

   
    private Image harvester;
    private Text lvText;

    public void Tween()
    {
        MainUIForm.Current.Top(true);

        bg.localScale = Vector3.zero;
        bg1.localScale = Vector3.zero;
        bg1.DOScale(1, 0.25f).OnComplete(() => {
            bg.DOScale(1, 0.25f);
        });
        SetData();
    }

    private List<Car> cars;

    public void SetData()
    {
        m_Dl.SetDataProvider(cars);
    }

    private void Cloce(GameObject gameObject)
    {
        MainUIForm.Current.Top(false);
        // This is the reverse of Tween: bg shrinks first, then bg1, and the form closes only after
        // both finish.
        bg.DOScale(0, 0.25f).OnComplete(() => {
            bg1.DOScale(0, 0.25f).OnComplete(() => CloseUIForm());
        });
    }
}
