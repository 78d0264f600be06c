/*
 * Shows a popup for a prize won on the turntable, grants that prize to the saved game state, and
 * plays the reward animation when the popup closes. A caller invokes Init with the prize type.
 * Init reads the prize amount from the GameControl turntable list, fills and shows only the
 * matching labels, and credits diamonds, carts, timers or coins. It then fixes the canvas sorting
 * orders and starts the scale-in tween. Closing runs the reverse tween; when that ends, it
 * launches the diamond or coin fly-in through GetAnimationManager, refreshes the money display and
 * closes the form, and Tween and Cloce switch MainUIForm.Current.Top on and off as a pair.
 */
using System.Collections.Generic;
using DG.Tweening;
using SUIFW;
using UnityEngine.UI;
using UnityEngine;
public class Get1UIForm : BaseUIForm
{
    /// <summary>
    /// Holds the first instance that runs Awake; later instances leave it unchanged, so Current
    /// keeps returning the first one.
    /// </summary>
    private static Get1UIForm _instance;

    public static Get1UIForm Current
    {
        get { return _instance; }
    }

    public AudioSource m_as;
    public Transform bg;
    public Button closeBtn;
    public Image get;
    public Text text1;
    public Text text2;
    public Text text3;
    public Text text4;
    public Text describeText;

    public Text tips;
    public List<Sprite> sprites;
    /// <summary>
    /// Holds the base sortingOrder of each child Canvas, captured on the first Init in traversal
    /// order, so later calls add the layer offset to the original values instead of to already
    /// shifted ones.
    /// </summary>
    List<int> orders = new List<int>();
    private Get1UIForm()
    {
       
    }

   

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
        // The close button and closeEvent share one handler, so both paths run the closing tween
        // and the reward animation.
        UtilsUGUI.SetOnClick(closeBtn.gameObject, Cloce);
        closeEvent = Cloce;
    }
    Vector3 target = new Vector3(0, -60, 0);
    Vector3 startPoint = new Vector3(0, -1400, 0);
    TurntablrType turntablrType;
    List<Turntable> turntables = new List<Turntable>();

    private void OnEnable()
    {
        // The jingle plays each time the form is enabled, but only while the sound setting equals
        // 1.
        if (ArchiveManager.Sound==1)
        {
            m_as.Play();
        }       
    }

    void Update()
    {
       
    }
    public void Init(TurntablrType type,double count,UnitType unitType = UnitType.Default)
    {
        // The turntable list is fetched from GameControl on first use and kept; every prize amount
        // below is read from it using the prize type's integer value as the index.
        if (turntables.Count==0)
        {
            turntables = GameControl.Instance.turntables;
        }
        // The four-hour income prize reuses the five-minute income sprite; every other type
        // indexes sprites by its own value, so sprites needs an entry at each such index.
        int id = (int)(type == TurntablrType.Income_4Hour? TurntablrType.Income_5min: type);
        get.sprite = sprites[id];
        Debug.LogError("id:" + (int)type +"___count:"+count);
        // Labels left over from a previous prize are hidden first, and each case then turns on
        // only the ones it fills.
        HideTexts();
        turntablrType = type;
        string language = "";
        switch (type)
        {
            case TurntablrType.Diamond:
                text1.gameObject.SetActive(true);
                text1.text = turntables[(int)type].count.ToString();
                language = CustomParseLanguage.GetLanguage("Congratulations on getting {0} diamonds");
                language = string.Format(language, turntables[(int)type].count);
                describeText.text = language;
                // Example: a Diamond entry with count 50 shows 50, formats 50 into the message and
                // adds 50 to the saved diamonds.
                ArchiveManager.Diamonds += (int)turntables[(int)type].count;
                break;
            case TurntablrType.Car:
                text1.gameObject.SetActive(true);
                text1.text = turntables[(int)type].count.ToString();
                describeText.text = CustomParseLanguage.GetLanguage("Get 5 mine cars");
                // The cart amount replaces the stored GiveBox value rather than adding to it, and
                // then BoxControl hands the carts out.
                ArchiveManager.GiveBox = (int)turntables[(int)type].count;
                BoxControl.Instance.GiveBox();
                break;
            case TurntablrType.Speed_2:
                text2.gameObject.SetActive(true);
                text2.text = "×2";
                text3.gameObject.SetActive(true);
                text3.text = turntables[(int)type].count+ "s";
                describeText.text = CustomParseLanguage.GetLanguage("Speed x2 in 150s");
                // The entry count is the timer length in seconds, and the same value is shown as,
                // for example, 150s.
                TimerCtrl.Instance.CreateTimer("buy_speed_time", (long)turntables[(int)type].count);
                break;
            case TurntablrType.Income_5:
                text2.gameObject.SetActive(true);
                text2.text = "×3";
                text3.gameObject.SetActive(true);
                text3.text = turntables[(int)type].count + "s";
                describeText.text = CustomParseLanguage.GetLanguage("Yield x3 within 120s");
                TimerCtrl.Instance.CreateTimer("buy_income_time", (long)turntables[(int)type].count);
                break;
            case TurntablrType.Income_5min:
                text4.gameObject.SetActive(true);
                // Count is in seconds, so 300 is shown as 5minutes.
                text4.text = (turntables[(int)type].count/60)+"minutes";
                describeText.text = CustomParseLanguage.GetLanguage("Get a five-minute return");
                // TimePropIncome turns the duration into an income amount returned as a string,
                // and CalculatorUtil adds it to the string coin total.
                string value = TimePropManager.Instance.TimePropIncome(turntables[(int)type].count,false);
                ArchiveManager.Coin = CalculatorUtil.Addtion(ArchiveManager.Coin, value);
                break;
            case TurntablrType.Income_4Hour:
                text4.gameObject.SetActive(true);
                // Seconds are divided twice by 60, so 14400 is shown as 4hours.
                text4.text = (turntables[(int)type].count / 60 / 60) + "hours";
                describeText.text = CustomParseLanguage.GetLanguage("Get a four-hour return");
                string value1 = TimePropManager.Instance.TimePropIncome(turntables[(int)type].count, false);
                ArchiveManager.Coin = CalculatorUtil.Addtion(ArchiveManager.Coin, value1);
                break;
          
        }

        bool isfirst = false;
        int _index = 0;
        // An empty orders list means no canvas bases have been recorded yet.
        if (orders.Count==0)
        {
            isfirst = true;
        }   
        TransformUtils.SetAllComponentItem<Canvas>(transform, canvas =>
        {
            int order = 0;
            if (isfirst)
            {
               // On the first call, the canvas's own order is remembered and then shifted by
               // orderInLayer * 10; for example, base 5 with orderInLayer 3 becomes 35.
               order = canvas.sortingOrder;             
               orders.Add(order);
               canvas.sortingOrder = order + orderInLayer * 10;
            }
            else
            {
                // Later calls depend on the same canvases being visited in the same order, because
                // _index matches each canvas with its recorded base.
                order = orders[_index];
                canvas.sortingOrder = order + orderInLayer * 10;
                _index++;
            }
           
        });
        Tween();

    }
    /// <summary>
    /// Returns a fixed word for the current language, or "?" when the language has no case.
    /// </summary>
    public string GetCongratulations()
    {
        string language = "?";
        switch (GameMain.GameEntry.OtherData.m_language)
        {
            case TestLanguageType.English:
                language = "CONGRATULATIONS";
                break;
            case TestLanguageType.Chinese0:
                language = "恭喜";
                break;
            case TestLanguageType.Chinese1:
                language = "恭喜";
                break;
            case TestLanguageType.De:
                language = "GLÜCKWUNSCH";
                break;
            case TestLanguageType.Fr:
                language = "FÉLICITATIONS";
                break;
            case TestLanguageType.Ja:
                language = "CONGRATULATIONS";
                break;
            case TestLanguageType.Jr:
                language = "CONGRATULATIONS";
                break;
        }
        return language;
    }

    /// <summary>
    /// Like GetCongratulations, any language without a case falls back to "?".
    /// </summary>
    public string GetDiamond()
    {
        string language = "?";
        switch (GameMain.GameEntry.OtherData.m_language)
        {
            case TestLanguageType.English:
                language = "gems";
                break;
            case TestLanguageType.Chinese0:
                language = "钻石";
                break;
            case TestLanguageType.Chinese1:
                language = "鑽石";
                break;
            case TestLanguageType.De:
                language = "Edelsteine bekommen";
                break;
            case TestLanguageType.Fr:
                language = "gemmes";
                break;
            case TestLanguageType.Ja:
                language = "개를 얻었습니다";
                break;
            case TestLanguageType.Jr:
                language = "개를 얻었습니다";
                break;
        }
        return language;
    }

    public string GetCar()
    {
        string language = "?";
        switch (GameMain.GameEntry.OtherData.m_language)
        {
            case TestLanguageType.English:
                language = "MINE CART";
                break;
            case TestLanguageType.Chinese0:
                language = "矿车";
                break;
            case TestLanguageType.Chinese1:
                language = "礦車";
                break;
            case TestLanguageType.De:
                language = "NEUE LORE";
                break;
            case TestLanguageType.Fr:
                language = "NOUVELLE CHARIOT DE MINE";
                break;
            case TestLanguageType.Ja:
                language = "신규 광석차";
                break;
            case TestLanguageType.Jr:
                language = "신규 광석차";
                break;
        }
        return language;
    }
    void HideTexts()
    {
        text1.gameObject.SetActive(false);
        text2.gameObject.SetActive(false);
        text3.gameObject.SetActive(false);
        text4.gameObject.SetActive(false);
    }

    public void Tween()
    {
        MainUIForm.Current.Top(true);
        // bg starts at zero scale and grows to full size in 0.25 s.
        bg.localScale = Vector3.zero;
        bg.DOScale(1f, .25f);
    }

    void Cloce(GameObject gameObject)
    {
        MainUIForm.Current.Top(false);
        // The fly-in, money refresh and form close wait until bg has shrunk over 0.25 s; Car and
        // the timed boosts play no fly-in.
        bg.DOScale(0f, .25f).OnComplete(() => {               
            if (turntablrType == TurntablrType.Diamond)
            {
                GetAnimationManager.instance.GetDiamondAnimation(TurntableUIForm.Current);
            }
            else if (turntablrType == TurntablrType.Income_5min|| turntablrType == TurntablrType.Income_4Hour)
            {
                GetAnimationManager.instance.GetCoinAnimation(TurntableUIForm.Current);
            }
            MainUIForm.Current.UpdateMoney();
            CloseUIForm();
        });
    }

  
}
