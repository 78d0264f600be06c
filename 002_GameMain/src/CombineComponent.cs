/*
 * Plays the merge effect for two equal cars: two copies of the before sprite slide away through
 * CombineTween, then the after sprite pops in. ShowAndSetData is called for each merge; it
 * activates the pieces, which starts their slides, and wires their end handlers. When the first
 * piece finishes, it hides and the result image scales to 1.05 along curve over _time. Then
 * onTweenEnd runs and the whole effect hides itself.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class CombineComponent : MonoBehaviour
{
    public CombineTween ct1;
    public CombineTween ct2;
    public Image image;
    public AnimationCurve curve;
    public float _time = 0.35f;
    public System.Action onTweenEnd;

    public void ShowAndSetData(Transform parent, Vector3 pos, int before, int after, int index)
    {
        //改变层级关系
        TransformUtils.SetAllComponentItem<UIDepth>(transform, uiDepth => uiDepth.InitOrderInLayer(GetComponent<Canvas>().sortingOrder + uiDepth.orderInLayer));

        gameObject.SetActive(true);
        // Activating the pieces runs CombineTween.OnEnable, which starts their slides; the
        // handlers assigned below are in place before a slide of nonzero time ends.
        ct1.gameObject.SetActive(true);
        ct2.gameObject.SetActive(true);
        image.gameObject.SetActive(false);
        image.GetComponent<RectTransform>().localScale = Vector3.one;
        transform.SetParent(parent);
        transform.position = pos;
        transform.GetComponent<RectTransform>().localScale = Vector3.one;
        Sprite beforeSprite = null;
        Sprite afterSprite = null;
        // Sprites are loaded by level number from the harvester folder of the atlas, e.g. before 3
        // and after 4.
        string strAssetName = GameMain.GameEntry.OtherData.GetAssetFromPath("MyAtlas/Ui/harvester/" + before);
        beforeSprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData[strAssetName]);
        strAssetName = GameMain.GameEntry.OtherData.GetAssetFromPath("MyAtlas/Ui/harvester/" + after);
        afterSprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData[strAssetName]);
        ct1.GetComponent<Image>().sprite = beforeSprite;
        ct2.GetComponent<Image>().sprite = beforeSprite;
        image.sprite = afterSprite;
        ct1.onTweenEnd = () =>
        {
            ct1.gameObject.SetActive(false);
            image.gameObject.SetActive(true);
            image.transform.DOScale(Vector3.one * 1.05f, _time).SetEase(curve).OnComplete(() =>
            {
                if (onTweenEnd != null) onTweenEnd();
                this.gameObject.SetActive(false);
            });
        };
        ct2.onTweenEnd = () =>
        {
            ct2.gameObject.SetActive(false);
        };
        image.gameObject.SetActive(false);
    }
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
}
