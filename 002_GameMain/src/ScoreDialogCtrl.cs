/*
 * Runs the five-star rating dialog. Start loads the pressed and unpressed star sprites, disables
 * Confirm and writes the title. Each star handler records its score, sets the tip text and fills
 * stars 1 through n while clearing the rest, then enables Confirm. Confirm passes the score to
 * ScoreGuideUtils.ShowFeedbackDialog under the same parent and destroys this dialog; five stars
 * jumps to that step at once. Close only postpones the next prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using GameMain;

public class ScoreDialogCtrl : MonoBehaviour
{
    public GameObject mScoreDialog;
    public Text mScoreTips;
    public Text mScoreTitleText;
    public Image mScoreImage1;
    public Image mScoreImage2;
    public Image mScoreImage3;
    public Image mScoreImage4;
    public Image mScoreImage5;
    public Button mConfirmBtn;
    private bool mIsFiveStar = false;
    private bool mOnTouch = false;
    /// <summary>
    /// 0 means no star has been picked yet, and OnClickConfirm ignores clicks while it is 0.
    /// </summary>
    private int mScoreNum = 0;
    private Sprite pressSprite;
    private Sprite unpressSprite;

    // Use this for initialization
    void Start()
    {
        // The path variable is reused for the second sprite. Each lookup resolves the path, then
        // indexes OtherData to get the asset.
        string path = GameEntry.OtherData.GetAssetFromPath("ScoreGuide/Textures/feedback_press");
        pressSprite = GameEntry.OtherData.GetSpriteFromAsset(GameEntry.OtherData[path]);
        path = GameEntry.OtherData.GetAssetFromPath("ScoreGuide/Textures/feedback_unpress");
        unpressSprite = GameEntry.OtherData.GetSpriteFromAsset(GameEntry.OtherData[path]);
        // Confirm stays disabled until a star handler enables it, which backs up the zero-score
        // guard in OnClickConfirm.
        mConfirmBtn.interactable = false;
        // AppName is filled by GetAppInfo inside ShowScoreDialog, before this dialog is parented,
        // so on Android the real name appears; elsewhere it is empty.
        mScoreTitleText.text = "What's your rating on " + ScoreGuideUtils.AppName;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Every handler rewrites all five images, so moving from a higher score to a lower one clears
    /// the stars above the new score.
    /// </summary>
    public void OnClickImage_1()
    {
        mScoreNum = 1;
        mScoreTips.text = "Strongly dislike!";
        mScoreImage1.overrideSprite = pressSprite;
        mScoreImage2.overrideSprite = unpressSprite;
        mScoreImage3.overrideSprite = unpressSprite;
        mScoreImage4.overrideSprite = unpressSprite;
        mScoreImage5.overrideSprite = unpressSprite;
        mConfirmBtn.interactable = true;
    }

    public void OnClickImage_2()
    {
        mScoreNum = 2;
        mScoreTips.text = "Dislike";
        mScoreImage1.overrideSprite = pressSprite;
        mScoreImage2.overrideSprite = pressSprite;
        mScoreImage3.overrideSprite = unpressSprite;
        mScoreImage4.overrideSprite = unpressSprite;
        mScoreImage5.overrideSprite = unpressSprite;
        mConfirmBtn.interactable = true;
    }

    public void OnClickImage_3()
    {
        mScoreNum = 3;
        mScoreTips.text = "Neitheher like or dislike";
        mScoreImage1.overrideSprite = pressSprite;
        mScoreImage2.overrideSprite = pressSprite;
        mScoreImage3.overrideSprite = pressSprite;
        mScoreImage4.overrideSprite = unpressSprite;
        mScoreImage5.overrideSprite = unpressSprite;
        mConfirmBtn.interactable = true;
    }

    public void OnClickImage_4()
    {
        mScoreNum = 4;
        mScoreTips.text = "Like";
        mScoreImage1.overrideSprite = pressSprite;
        mScoreImage2.overrideSprite = pressSprite;
        mScoreImage3.overrideSprite = pressSprite;
        mScoreImage4.overrideSprite = pressSprite;
        mScoreImage5.overrideSprite = unpressSprite;
        mConfirmBtn.interactable = true;
    }

    public void OnClickImage_5()
    {
        mScoreNum = 5;
        mScoreTips.text = "Love it!";
        mScoreImage1.overrideSprite = pressSprite;
        mScoreImage2.overrideSprite = pressSprite;
        mScoreImage3.overrideSprite = pressSprite;
        mScoreImage4.overrideSprite = pressSprite;
        mScoreImage5.overrideSprite = pressSprite;
        mConfirmBtn.interactable = true;
        // Five stars needs no separate confirm click. The feedback dialog's SetScoreNum then keeps
        // its store-rating layout.
        OnClickConfirm();
    }

    public void OnClickConfirm()
    {
        if (mScoreNum == 0)
        {
            return;
        }
        // The feedback dialog goes under this dialog's parent, which is read here before Destroy
        // is called.
        ScoreGuideUtils.ShowFeedbackDialog(gameObject.transform.parent.transform, mScoreNum);
        Destroy(gameObject);
    }

    public void OnClickClose()
    {
        // Closing asks again three opens later; for example, OpenGametimes 8 sets NextCheckTime to
        // 11.
        ScoreGuideUtils.NextCheckTime = ScoreGuideUtils.OpenGametimes + 3;
        Destroy(gameObject);
    }
}
