/*
 * Slides a short message in from the left edge (ShowTips1) or the top edge (ShowTips2). The
 * message stays up for GameControl.Instance.gameInfo.TipsTime seconds in total, then slides back,
 * raises onTweenEndEvent and hides the object. Both variants share BackTween for the return trip.
 */
using DG.Tweening;
using GameMain;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TipsUIForm : MonoBehaviour
{
    #region 成员变量
    public GameObject tips1;
    public GameObject tips2;
    public Text text;
    public Text text1;
    public System.Action onTweenEndEvent;
    #endregion

    #region 生命周期
    void Start()
    {
        gameObject.SetActive(false);
    }

    public void ShowTips1(string str)
    {
        gameObject.SetActive(true);
        tips1.gameObject.SetActive(true);
        tips2.gameObject.SetActive(false);
        float time = (float)GameControl.Instance.gameInfo.TipsTime;
        RectTransform tips = transform.Find("Tips1").GetComponent<RectTransform>(); 
        float tipsWidth = tips.sizeDelta.x;
        float canvasWidth = GameObject.FindGameObjectWithTag("_TagCanvas").GetComponent<RectTransform>().sizeDelta.x;
        // start x is half the canvas plus half the tip to the left, and end x is half the canvas
        // minus half the tip. With widths 1080 and 400, x goes from -740 to -340, a shift of one
        // tip width.
        Vector3 startPos = new Vector3(-(canvasWidth / 2 + tipsWidth / 2), tips.localPosition.y, 0);
        Vector3 endPos = new Vector3(-(canvasWidth / 2 - tipsWidth / 2), tips.localPosition.y, 0);
        text.text = str;
        tips.localPosition = startPos;
        tips.DOLocalMove(endPos, 0.5f).OnComplete(delegate
        {
            StartCoroutine(BackTween(tips.transform, startPos,time));
        });
    }

    IEnumerator BackTween(Transform tips,Vector3 endPos,float time)
    {
        Debug.LogError("");
        // The slide in and the slide out take 0.5 s each, so waiting TipsTime - 1 makes the total
        // TipsTime: 3 s gives 0.5 + 2 + 0.5.
        yield return new WaitForSeconds(time-1);
        tips.DOLocalMove(endPos, 0.5f).OnComplete(delegate
        {
            if (onTweenEndEvent != null)
            {
                onTweenEndEvent();
            }
            gameObject.SetActive(false);
        });

    }

    public void ShowTips2(string str)
    {
        gameObject.SetActive(true);
        tips1.gameObject.SetActive(false);
        tips2.gameObject.SetActive(true);
        float time = (float)GameControl.Instance.gameInfo.TipsTime;
        RectTransform tips = transform.Find("Tips2").GetComponent<RectTransform>();
        float tipsHeight = tips.sizeDelta.y;
        float canvasHeight = GameObject.FindGameObjectWithTag("_TagCanvas").GetComponent<RectTransform>().sizeDelta.y;
        // Same idea vertically: y goes from half the canvas plus half the tip down to half the
        // canvas minus half the tip, a shift of one tip height.
        Vector3 startPos = new Vector3(tips.localPosition.x, canvasHeight / 2 + tipsHeight / 2, 0);
        Vector3 endPos = new Vector3(tips.localPosition.x, canvasHeight / 2 - tipsHeight / 2, 0);
        text1.text = str;
        tips.localPosition = startPos;
        tips.DOLocalMove(endPos, 0.5f).OnComplete(delegate
        {
            StartCoroutine(BackTween(tips.transform, startPos, time));
        });

    }
    #endregion
}
