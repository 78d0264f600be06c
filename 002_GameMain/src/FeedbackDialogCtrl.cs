/*
 * Drives the dialog that follows a star rating. ScoreGuideUtils.ShowFeedbackDialog calls
 * SetScoreNum before showing it, and for scores below 5 that swaps the text and title image to a
 * feedback request. The one action button then either opens an Android email send intent (below 5)
 * or calls a Java helper to open the store page (5). In both cases it updates the prompt schedule
 * in ScoreGuideUtils and destroys the dialog. The Later button postpones the next prompt by five
 * opens instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeedbackDialogCtrl : MonoBehaviour
{
    public Text mFeedbackTitle;
    public Text mFeedbackContent;
    public Text mRateBtnText;
    public Image mFeedbackTitleImage;

    /// <summary>
    /// Chosen star count, 1 to 5. It stays 0 if SetScoreNum never runs, and 0 takes the below-5
    /// branch in OnClickRateBtn.
    /// </summary>
    private int mScoreNum = 0;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetScoreNum(int scoreNum)
    {
        mScoreNum = scoreNum;
        // A score of 5 changes nothing here, so the prefab's own texts and image are kept.
        if (mScoreNum < 5)
        {
            mFeedbackTitle.text = "Help us to improve";
            mFeedbackContent.text = "Please leave your opinions about our app,we will reward you for your constructive feedback!";
            mRateBtnText.text = "Feedback";
            // The path is resolved first; indexing OtherData with it yields the asset, which is
            // then turned into a sprite.
            string path = GameMain.GameEntry.OtherData.GetAssetFromPath("ScoreGuide/Textures/less_rating_bg");
            // overrideSprite replaces what is drawn without touching the Image's own sprite field.
            mFeedbackTitleImage.overrideSprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData[path]);
        }
    }

    public void OnClickRateBtn()
    {
        if (mScoreNum < 5)
        {
            // The intent is only built on Android; on other platforms the click still updates the
            // schedule and closes the dialog.
            if (Application.platform.Equals(RuntimePlatform.Android))
            {
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObj = new AndroidJavaObject("android.content.Intent");
                intentObj.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));  //将要发送的业务资讯放到Intent里
                string[] targetEmailAdress = { "feedback@studio.example" };
                intentObj.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_EMAIL"), targetEmailAdress);  //设置邮件应该发送给谁，参数是以string类型为元素的字符串数组
                // Example: AppName "Foo", VersionName "1.2" and VersionCode 7 give
                // "Foo_V1.2_VC7_FeedBack". If GetAppInfo has not filled them, the defaults give
                // "_V_VC1_FeedBack".
                string feedBackSubject = ScoreGuideUtils.AppName + "_V" + ScoreGuideUtils.VersionName + "_VC" + ScoreGuideUtils.VersionCode + "_FeedBack";
                intentObj.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), feedBackSubject); //EXTRA_SUBJECT表示额外的主题标题，这里是邮件的标题

                intentObj.Call<AndroidJavaObject>("setType", "plain/text");

                AndroidJavaClass unityP = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject UnityActivity = unityP.GetStatic<AndroidJavaObject>("currentActivity");
                // Starting the intent from the Unity player activity hands it to whatever app
                // handles the send action.
                UnityActivity.Call("startActivity", intentObj);
            }
            // Scores 3 and 4 ask again three opens later; for example, OpenGametimes 10 sets
            // NextCheckTime to 13. Scores 0 to 2 switch the prompt off for good.
            if (mScoreNum > 2)
            {
                ScoreGuideUtils.NextCheckTime = ScoreGuideUtils.OpenGametimes + 3;
            }
            else
            {
                ScoreGuideUtils.CanShowScoreGuide = false;
            }
        }
        else
        {
            if (Application.platform.Equals(RuntimePlatform.Android))
            {
                AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaClass googleMarketUtils = new AndroidJavaClass("com.melvelin.utils.GoogleMarketUtils");
                googleMarketUtils.CallStatic("gotoGoogleMarket", currentActivity, true);
            }
            // After the store visit the prompt is disabled on every platform, not only Android.
            ScoreGuideUtils.CanShowScoreGuide = false;
        }
        // Both branches end here, so the dialog always closes after the button.
        Destroy(gameObject);
    }

    public void OnClickLaterBtn()
    {
        // Later postpones by five opens; for example, OpenGametimes 10 sets NextCheckTime to 15.
        ScoreGuideUtils.NextCheckTime = ScoreGuideUtils.OpenGametimes + 5;
        Destroy(gameObject);
    }
}
