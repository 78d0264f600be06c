/*
 * Keeps the rating prompt's schedule in PlayerPrefs and opens the two dialogs. UpOpenGametimes
 * counts launches, and ShowScoreDialog shows the rating dialog only while the prompt is enabled
 * and the open count has reached NextCheckTime. The rating dialog then calls ShowFeedbackDialog
 * with the chosen score. The dialogs write NextCheckTime or CanShowScoreGuide back here to
 * postpone or stop the prompt. On Android, GetAppInfo fills the static name and version fields
 * used in the title and the email subject.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using GameMain;

public class ScoreGuideUtils : MonoBehaviour
{
    /// <summary>
    /// Filled by GetAppInfo on Android; on other platforms these keep their defaults.
    /// </summary>
    public static string AppName = "";
    public static string VersionName = "";
    public static int VersionCode = 1;
    /// <summary>
    /// Static, so it resets only when the process starts again; this limits counting to one open
    /// per launch.
    /// </summary>
    private static bool mIsStart = true;

    public static bool IsFirstTime
    {
        get
        {
            // Stored inverted: a missing key or 0 reads as true, and 1 as false, so a fresh
            // install counts as first time.
            if (PlayerPrefs.GetInt("IsFirstTime", 0) < 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("IsFirstTime", 0);
            }
            else
            {
                PlayerPrefs.SetInt("IsFirstTime", 1);
            }
        }
    }

    public static bool CanShowScoreGuide
    {
        get
        {
            // Same inverted storage: a missing key means enabled. Writing false stores 1, which
            // blocks ShowScoreDialog and stops UpOpenGametimes from counting.
            if (PlayerPrefs.GetInt("CanShowScoreGuide", 0) < 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("CanShowScoreGuide", 0);
            }
            else
            {
                PlayerPrefs.SetInt("CanShowScoreGuide", 1);
            }
        }
    }

    /// <summary>
    /// 下次弹出评分的打开时的最小次数
    /// </summary>
    public static int NextCheckTime
    {
        // Defaults to 3, so on a fresh install the dialog can first appear on the third counted
        // open.
        get { return PlayerPrefs.GetInt("NextCheckTime", 3); }
        set { PlayerPrefs.SetInt("NextCheckTime", value); }
    }

    /// <summary>
    /// 游戏打开的次数
    /// </summary>
    public static int OpenGametimes
    {
        get { return PlayerPrefs.GetInt("OpenGametimes", 0); }
        set { PlayerPrefs.SetInt("OpenGametimes", value); }
    }

    public static DateTime LastShowTimeDate
    {
        get
        {
            // Parsed with Convert.ToDateTime and stored with ToString, so the value round-trips
            // through the current culture's date format.
            return Convert.ToDateTime(PlayerPrefs.GetString("LastShowTimeDate", "001/1/1 00:00:00"));
        }
        set
        {
            PlayerPrefs.SetString("LastShowTimeDate", value.ToString());
        }
    }

    /// <summary>
    /// 游戏大厅每次启动只记录一次
    /// </summary>
    public static void UpOpenGametimes()
    {
        if (mIsStart && CanShowScoreGuide)
        {
            mIsStart = false;
            // The property is read, incremented and written back to PlayerPrefs.
            OpenGametimes++;
        }
    }

    public static void ShowScoreDialog(Transform parentTransform)
    {
        if (!CanShowScoreGuide)
        {
            return;
        }
        // Example: with NextCheckTime 3, an open count of 2 returns here and a count of 3 shows
        // the dialog.
        if (OpenGametimes < NextCheckTime)
        {
            return;
        }
        if (IsFirstTime || true)
        {
            IsFirstTime = false;
            // Runs before the prefab is placed, so the dialog's Start already sees AppName.
            GetAppInfo();
            string path = GameEntry.OtherData.GetAssetFromPath("ScoreGuide/Prefabs/ScoreDialog");  //从资源文件中加载预制体 得到路径字符串
            (GameEntry.OtherData[path] as GameObject).transform.SetParent(parentTransform, false);//实例化并转换为GameObject
            // Only the date part is stored, with the time set to midnight.
            LastShowTimeDate = System.DateTime.Now.Date;
        }
    }

    public static void ShowFeedbackDialog(Transform parentTransform, int scoreNum)
    {
        string path = GameEntry.OtherData.GetAssetFromPath("ScoreGuide/Prefabs/FeedbackDialog");
        GameObject feedbackDialog = GameEntry.OtherData[path] as GameObject;
        // The score is applied before parenting, so the texts and image are already set when the
        // dialog appears. The prefab must carry a FeedbackDialogCtrl.
        feedbackDialog.GetComponent<FeedbackDialogCtrl>().SetScoreNum(scoreNum);
        // Passing false keeps the prefab's local layout relative to the new parent.
        feedbackDialog.transform.SetParent(parentTransform, false);
    }

    public static void GetAppInfo()
    {
        // On other platforms the fields stay "", "" and 1.
        if (Application.platform.Equals(RuntimePlatform.Android))
        {
            AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass googleMarketUtils = new AndroidJavaClass("com.melvelin.utils.GoogleMarketUtils");
            AppName = googleMarketUtils.CallStatic<string>("getAppName", currentActivity);
            VersionName = googleMarketUtils.CallStatic<string>("getVersionName", currentActivity);
            VersionCode = googleMarketUtils.CallStatic<int>("getVersionCode", currentActivity);
        }
    }
}
