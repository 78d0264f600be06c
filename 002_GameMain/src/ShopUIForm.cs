/*
 * Shop pop-up whose opening and closing are scale animations. Tween hides both backgrounds, grows
 * bg1 and then bg, and calls Top(true) on the main form. Cloce calls Top(false), shrinks bg and
 * then bg1, hides the main form's store warning and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SUIFW;
public class ShopUIForm : BaseUIForm
{
    private static ShopUIForm _instance;
    public static ShopUIForm Current
    {
        get { return _instance; }
    }

    private ShopUIForm() { }

    public Transform bg;
    public Transform bg1;
    public GameObject item;
    public Button closeBtn;
    public Transform itemParent;
    public ScrollRect scrollRect;

    Image harvester;
    Text lvText;
    GameObject shadow;
    Image incomeBar;
    Image speedBar;
    Button mineralBtn;
    Text mineralText;
    Button diamondsBtn;
    Text diamondsText;
    Button freeBtn;
    GameObject lockBtn;

    void Awake()
	{
        if (_instance == null)
        {
            _instance = this;
        }
        // Registered as an impenetrable pop-up in ReverseChange mode, like the other forms.
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
    }

    void Start()
    {
        // The close button and closeEvent both go through Cloce, so every exit plays the shrink
        // and clears the warning.
        UtilsUGUI.SetOnClick(closeBtn.gameObject, Cloce);
        closeEvent = Cloce;
    }

    public void OnEnable()
    {
    }

    IEnumerator RollBACK()
    {
        yield return 0;
        scrollRect.verticalNormalizedPosition = 1;
    }

    void Update()
    {
    }

    public void Tween()
    {
        MainUIForm.Current.Top(true);
        bg.localScale = Vector3.zero;
        bg1.localScale = Vector3.zero;
        bg1.DOScale(1, 0.25f).OnComplete(() =>
        {
            bg.DOScale(1, 0.25f);
        });
    }

    void Cloce(GameObject gameObject)
    {
        MainUIForm.Current.Top(false);
        bg.DOScale(0, 0.25f).OnComplete(() =>
        {
            bg1.DOScale(0, 0.25f).OnComplete(() =>
            {
                // The warning is hidden only after both shrinks finish, just before CloseUIForm.
                MainUIForm.Current.storeWarning.SetActive(false);            
                CloseUIForm();
            });
        });
    }
}
