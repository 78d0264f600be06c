/*
 * Settings pop-up that toggles music and sound. Each toggle flips its ArchiveManager flag between
 * 0 and 1 and calls Init. Init redraws both buttons, shows the effect object when either flag is
 * on, mutes the "Music" or "UISound" sound group whose flag is 0, and refreshes the player name.
 * Tween and Cloce scale bg1 and bg in and out in opposite orders.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameMain;
using SUIFW;

public class SetUIForm : BaseUIForm
{
    private static SetUIForm _instance;
    public static SetUIForm Current
    {
        get { return _instance; }
    }

    private SetUIForm() { }

    string onText = "ON";
    string offText = "OFF";

    /// <summary>
    /// Text colours for each state: a pale cyan for ON and a deeper blue for OFF.
    /// </summary>
    Color onColor = new Color32(174, 255, 254, 255);
    Color offColor = new Color32(48, 134, 255, 255);

    public Transform bg;
    public Transform bg1;
    public Button closeBtn;
    public Button musicBtn;
    public Button soundBtn;

    public Image musicBg;
    public Image soundBg;
    public Text musicText;
    public Text soundText;
    public Text playerName;
    public GameObject eff;

    Sprite onSprite;
    Sprite offSprite;
    void Awake()
	{
        if (_instance == null)
        {
            _instance = this;
        }
        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;

        // Both button sprites are loaded once here so that Init only swaps references.
        string musicOn = GameMain.GameEntry.OtherData.GetAssetFromPath("MyAtlas/Ui/currency/ui_common_button_blue");
        onSprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData[musicOn]);
        string musicOff = GameMain.GameEntry.OtherData.GetAssetFromPath("MyAtlas/Ui/set/ui_setting_button01");
        offSprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData[musicOff]);
    }

    void Start()
    {
        UtilsUGUI.SetOnClick(musicBtn.gameObject, (GameObject go) => { MusicClick(); });
        UtilsUGUI.SetOnClick(soundBtn.gameObject, (GameObject go) => { SoundClick(); });
        UtilsUGUI.SetOnClick(closeBtn.gameObject, Cloce);
        closeEvent = Cloce;
        // Init runs once on start so the buttons match the saved flags before any click.
        Init();
    }

    void Update()
    {
    }

    void MusicClick()
    {
        // Any non-zero value counts as on, so a click turns it to 0; only 0 turns to 1.
        if (ArchiveManager.Music == 0)
        {
            ArchiveManager.Music = 1;
        }
        else
        {
            ArchiveManager.Music = 0;
        }
        Init();
    }

    void SoundClick()
    {
        if (ArchiveManager.Sound == 0)
        {
            ArchiveManager.Sound = 1;
        }
        else
        {
            ArchiveManager.Sound = 0;
        }
        Init();
    }

    void Init()
    {
        if (ArchiveManager.Music == 0)
        {
            musicBg.sprite = offSprite;
            musicText.text = offText;
            musicText.color = offColor;
        }
        else
        {
            musicBg.sprite = onSprite;
            musicText.text = onText;
            musicText.color = onColor;
        }

        if (ArchiveManager.Sound == 0)
        {
            soundBg.sprite = offSprite;
            soundText.text = offText;
            soundText.color = offColor;
        }
        else
        {
            soundBg.sprite = onSprite;
            soundText.text = onText;
            soundText.color = onColor;
        }

        //设置特效
        if (ArchiveManager.Music == 1 || ArchiveManager.Sound == 1)
        {
            eff?.SetActive(true);
        }
        else if (ArchiveManager.Music == 0 && ArchiveManager.Sound == 0)
        {
            eff?.SetActive(false);
        }


        // The mute argument is true when the saved value is 0, so the audio follows the same flags
        // as the buttons.
        GameMain.SoundExtension.Mute(GameMain.GameEntry.Sound, "Music", ArchiveManager.Music == 0);
        GameMain.SoundExtension.Mute(GameMain.GameEntry.Sound, "UISound", ArchiveManager.Sound == 0);
        playerName.text = ArchiveManager.PlayerName;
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
        // Top(false) undoes the Top(true) made in Tween. CloseUIForm waits for both 0.25 s shrinks
        // to finish, about 0.5 s in all.
        MainUIForm.Current.Top(false);
        bg.DOScale(0, 0.25f).OnComplete(() =>
        {
            bg1.DOScale(0, 0.25f).OnComplete(() =>
            {
                CloseUIForm();
            });
        });
    }
}
