/*
 * Shows a reward pop-up and, depending on which Init overload is called, also credits the reward
 * to the save. Init picks the icon and the localized message from the reward id. It then reapplies
 * canvas sorting offsets from the base orders stored in orders, scales the background in, and sets
 * the description font from the system language. The Get* helpers supply the localized words for
 * the message. Closing through Cloce scales the background out and only then runs the stored
 * callback, an optional coin or diamond fly animation, a money refresh and the form close, so Init
 * must have run before the form is closed.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 获得窗口
/// </summary>
public class GetUIForm : BaseUIForm
{
    /// <summary>
    /// _instance keeps the first GetUIForm whose Awake runs; later instances never replace it, and
    /// nothing in this class clears it.
    /// </summary>
    private static GetUIForm _instance;
    public static GetUIForm Current
    {
        get
        {
            return _instance;
        }
    }
    public AudioSource m_as;
    public Transform bg;
    public Button closeBtn;
    public Image get;
    public Text describeText;
    public Text tips;
    public Sprite coinImage;
    public Sprite DImage;
    public Sprite carImage;

    private GetUIForm() { }
    /// <summary>
    /// _action and getId are written by either Init overload and read only when the close tween
    /// finishes, so the latest Init call decides what Cloce does.
    /// </summary>
    private Action _action;
    int getId;

    /// <summary>
    /// Base sortingOrder of every child Canvas, captured on the first Init in the order
    /// TransformUtils visits them; later Init calls read the bases back by position, so the set and
    /// order of canvases must not change after the first call.
    /// </summary>
    List<int> orders = new List<int>();
    Vector3 target = new Vector3(0, -60, 0);
    Vector3 startPoint = new Vector3(0, -1400, 0);

    public bool m_showAnimation;




    /// <summary>
    /// Font the description had in the scene, kept so Init can put it back after a Chinese font was
    /// swapped in.
    /// </summary>
    private Font m_font;
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        //保存原始字体
        m_font = describeText.font;
        CurrentUIType.UIForms_Type = UIFormType.PopUp; //窗体种类，弹出窗体
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange; //窗体显示模式，反向切换
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable; //窗体透明度设置，透明
    }

    void Start()
    {

        // Cloce is wired to the close button and is also stored in the inherited closeEvent.
        UtilsUGUI.SetOnClick(closeBtn.gameObject, Cloce);
        closeEvent = Cloce;

    }

    private void OnEnable()
    {

        // The pop-up sound plays on every enable, but only when the saved Sound setting equals 1.
        if (ArchiveManager.Sound == 1)
        {
            m_as.Play();
        }

    }
    // Update is called once per frame
    void Update()
    {

    }



    public override void Display()
    {
        base.Display();
        // Display forces the animation flag back to true, so a showAnimation of false passed to
        // Init holds only if Init is called after Display.
        m_showAnimation = true;
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    /// <param name="id"></param>
    /// <param name="count"></param>
    /// <param name="action"></param>
    public void Init(int id, double count, Action action = null, UnitType unitType = UnitType.Default, bool showAnimation = true)
    {
        // Amounts passed to this overload are credited as well as shown: ids 0 and 2 add coins and
        // id 1 adds diamonds, while id 3 only swaps in the cart sprite and text; an id outside 0
        // to 3 leaves sprite and text as they were but still runs the sorting, tween and font
        // steps.
        getId = id;
        _action = action;
        m_showAnimation = showAnimation;
        if (id == 0 || id == 2)
        {
            get.sprite = coinImage;
            describeText.text = GetCongratulations() + Unit2String.UnitToString(count, unitType) + " " + GetGlod();
            // The unit-formatted string that is displayed is also what CalculatorUtil.Addtion adds
            // to the saved coin total, so the display and the credit use the same value.
            ArchiveManager.Coin = CalculatorUtil.Addtion(ArchiveManager.Coin, Unit2String.UnitToString(count, unitType));
        }
        else if (id == 1)
        {
            get.sprite = DImage;
            string str = CustomParseLanguage.GetLanguage("Congratulations on getting {0} diamonds");
            str = string.Format(str, count);
            describeText.text = str;

            // The (int) cast truncates toward zero, so a count of 2.9 adds 2 diamonds.
            ArchiveManager.Diamonds += (int)count;
        }
        else if (id == 3)
        {
            // For id 3, count is the cart level and becomes the sprite path suffix: a count of 5
            // looks up "MyAtlas/Ui/harvester/5"; the loaded sprite is also stored in carImage,
            // which the string overload of Init reuses.
            string path = GameMain.GameEntry.OtherData.GetAssetFromPath("MyAtlas/Ui/harvester/" + count);
            carImage = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData[path]);
            get.sprite = carImage;
            describeText.text = GetCongratulations() + count + "Lv " + GetCar();
        }


        bool isfirst = false;
        int _index = 0;
        // An empty orders list means no base values were captured yet, so this pass records them;
        // every later pass applies the offset to the recorded bases instead of the current values,
        // which keeps repeated Init calls from stacking offsets.
        if (orders.Count == 0)
        {
            isfirst = true;
        }
        TransformUtils.SetAllComponentItem<Canvas>(transform, (canvas) =>
        {
            int order = 0;
            if (isfirst)
            {
                order = canvas.sortingOrder;
                orders.Add(order);
                // Example: a canvas with base order 5 and an inherited orderInLayer of 2 gets
                // sortingOrder 5 + 2 * 10 = 25.
                canvas.sortingOrder = order + orderInLayer * 10;
            }
            else
            {
                order = orders[_index];
                canvas.sortingOrder = order + orderInLayer * 10;
                _index++;
            }
        });

        // Tween raises the main UI through Top(true) and scales the background in; Cloce reverses
        // both.
        Tween();

        // Font choice follows the device system language, not the OtherData.m_language value used
        // by the Get* text helpers, so the two can differ.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese)
        {
            //使用简体中文字体
            describeText.font = GameMain.GameEntry.OtherData.ChineseSimplifiedFont;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            //使用繁体中文字体
            describeText.font = GameMain.GameEntry.OtherData.ChineseTraditionalFont;


        }

        else
        {
            //恢复原始字体
            describeText.font = m_font;
        }
    }

    /// <summary>
    /// Each Get* helper maps OtherData.m_language to a fixed string and returns "?" for any
    /// language value without a case.
    /// </summary>
    public string GetCongratulations()
    {
        string str = "?";

        switch (GameMain.GameEntry.OtherData.m_language)
        {
            case TestLanguageType.English:
                str = "CONGRATULATIONS";
                break;
            case TestLanguageType.Chinese0:
                str = "恭喜获得";
                break;
            case TestLanguageType.Chinese1:
                str = "恭喜获得";
                break;
            case TestLanguageType.De:
                str = "Herzlichen glückwunsch zu";
                break;
            case TestLanguageType.Fr:
                str = "FÉLICITATIONS";
                break;
            case TestLanguageType.Ja:
                str = "CONGRATULATIONS";
                break;
            case TestLanguageType.Jr:
                str = "축하드립니다";
                break;
        }

        return str;
    }

    /// <summary>
    /// Used only by the string overload of Init; the double overload builds its diamond text from a
    /// localized format string instead.
    /// </summary>
    public string GetDiamond()
    {
        string str = "?";

        switch (GameMain.GameEntry.OtherData.m_language)
        {
            case TestLanguageType.English:
                str = "gems";
                break;
            case TestLanguageType.Chinese0:
                str = "钻石";
                break;
            case TestLanguageType.Chinese1:
                str = "鑽石";
                break;
            case TestLanguageType.De:
                str = "Diamanten";
                break;
            case TestLanguageType.Fr:
                str = "Diamant";
                break;
            case TestLanguageType.Ja:
                str = "개를 얻었습니다";
                break;
            case TestLanguageType.Jr:
                str = "다이아몬드";
                break;
        }

        return str;
    }


    /// <summary>
    /// Supplies the cart word for id 3 texts in both Init overloads.
    /// </summary>
    public string GetCar()
    {
        string str = "?";

        switch (GameMain.GameEntry.OtherData.m_language)
        {
            case TestLanguageType.English:
                str = "MINE CART";
                break;
            case TestLanguageType.Chinese0:
                str = "矿车";
                break;
            case TestLanguageType.Chinese1:
                str = "礦車";
                break;
            case TestLanguageType.De:
                str = "auto";
                break;
            case TestLanguageType.Fr:
                str = "Voiture";
                break;
            case TestLanguageType.Ja:
                str = "신규 광석차";
                break;
            case TestLanguageType.Jr:
                str = "차";
                break;
        }

        return str;
    }


    /// <summary>
    /// Supplies the coin word for the texts of ids 0 and 2.
    /// </summary>
    public string GetGlod()
    {
        string str = "?";

        switch (GameMain.GameEntry.OtherData.m_language)
        {
            case TestLanguageType.English:
                str = "coin";
                break;
            case TestLanguageType.Chinese0:
                str = "金币";
                break;
            case TestLanguageType.Chinese1:
                str = "金幣";
                break;
            case TestLanguageType.De:
                str = "Gold";
                break;
            case TestLanguageType.Fr:
                str = "Gold";
                break;
            case TestLanguageType.Ja:
                str = "신규 광석차";
                break;
            case TestLanguageType.Jr:
                str = "금화";
                break;
        }

        return str;
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    /// <param name="id"></param>
    /// <param name="count"></param>
    /// <param name="action"></param>
    public void Init(int id, string count, Action action = null, bool showAnimation = true)
    {

        // This overload only displays: count is shown as given and nothing is added to coins or
        // diamonds; id 3 shows whatever sprite carImage currently holds.
        getId = id;
        _action = action;
        m_showAnimation = showAnimation;
        if (id == 0 || id == 2)
        {
            get.sprite = coinImage;
            describeText.text = GetCongratulations() + count + " " + GetGlod();
        }
        else if (id == 1)
        {
            get.sprite = DImage;
            describeText.text = GetCongratulations() + count + GetDiamond();
        }
        else if (id == 3)
        {
            get.sprite = carImage;
            describeText.text = GetCongratulations() + count + GetCar();
        }
        // Same canvas sorting pass as the other overload, sharing the orders list, so whichever
        // Init runs first captures the base orders.
        bool isfirst = false;
        int _index = 0;
        if (orders.Count == 0)
        {
            isfirst = true;
        }
        TransformUtils.SetAllComponentItem<Canvas>(transform, (canvas) =>
        {
            int order = 0;
            if (isfirst)
            {
                order = canvas.sortingOrder;
                orders.Add(order);
                canvas.sortingOrder = order + orderInLayer * 10;
            }
            else
            {
                order = orders[_index];
                canvas.sortingOrder = order + orderInLayer * 10;
                _index++;
            }
        });

        Tween();

        if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese)
        {
            //使用简体中文字体
            describeText.font = GameMain.GameEntry.OtherData.ChineseSimplifiedFont;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            //使用繁体中文字体
            describeText.font = GameMain.GameEntry.OtherData.ChineseTraditionalFont;
        }

        else
        {
            //恢复原始字体
            describeText.font = m_font;
        }
    }

    public void Tween()
    {
        MainUIForm.Current.Top(true);
        // Resetting the scale to zero first makes the 0.25 second grow start from nothing, even if
        // a previous close tween stopped part way.
        bg.localScale = Vector3.zero;
        bg.DOScale(1, 0.25f);
    }

    void Cloce(GameObject gameObject)
    {
        MainUIForm.Current.Top(false);
        // Everything in the callback waits for the 0.25 second shrink to finish: the caller's
        // action runs first, then the optional fly animation, the money refresh and the framework
        // close.
        bg.DOScale(0, 0.25f).OnComplete(() =>
        {
            if (_action != null)
            {
                _action();
            }

            if (m_showAnimation)
            {
                Debug.LogError("播放动画");

                // Only getId 1 and 0 have fly animations; ids 2 and 3 close without one even when
                // the flag is set.
                if (getId == 1)
                {
                    GetAnimationManager.instance.GetDiamondAnimation(MainUIForm.Current, null);

                }
                else if (getId == 0)
                {
                    GetAnimationManager.instance.GetCoinAnimation(null, null);
                }
            }

            MainUIForm.Current.UpdateMoney();
            CloseUIForm();
            Debug.LogError("关闭窗口");
        });
    }
}
