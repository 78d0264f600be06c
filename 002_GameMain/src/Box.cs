/*
 * Turns a box on a conveyor slot into a cart of a set level at that slot. BoxControl creates it or
 * takes it from the pool, then calls Init or BoxLuoXiaTween. After that, Update counts toward the
 * open cooldown. Opening by tap, by timer or by Buy first fixes _lv and _pos, then plays "dakai".
 * The event at the end of that clip calls OpenBoxOnClick, which buys the cart, registers it and
 * sends the box back to the pool. A Rare box never opens on its own: a tap hands it to
 * MainUIForm.OpenUpCar with a level above the current maximum.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Plain data with the same slot, level and type fields as a Box, and no Unity behaviour.
/// </summary>
public class Boxs
{
    public int Pos;
    public int carLv;
    public Boxtype boxtype;
}
public class Box : MonoBehaviour
{
    public int Pos;
    public int carLv;
    public Button openBoxBtn;
    public Boxtype boxtype;
    /// <summary>
    /// Seconds counted since Init. isTIme turns the countdown on; OpenBox and Des turn it off.
    /// </summary>
    float time = 0f;
    bool isTIme = false;
    public Animation _animation;
    AnimationClip animationClip;
    public GameObject eff;
    public Image image1, image2;
    public Color _color;
    /// <summary>
    /// Level and slot later passed to BuyTramcar. They must be set before "dakai" ends.
    /// </summary>
    int _lv;
    int _pos;
    private void Start()
    {
        // A tap takes the same path as the timer.
        UtilsUGUI.SetOnClick(openBoxBtn.gameObject, DoDakaiAnimation);
    }
    void OnEnable()
    {
    }
    private void Update()
    {
        if (boxtype != Boxtype.Rare && isTIme)
        {
            // While the guide runs, time does not advance, so the cooldown pauses rather than
            // resets.
            if (GuideManager.instance.IsGuiding)
                return;
            time += Time.deltaTime;
            // With OpenBoxCD at 10, the box opens itself after 10 seconds spent outside the guide.
            if (time >= GameControl.Instance.gameInfo.OpenBoxCD)
            {
                isHand = false;
                DoDakaiAnimation();
            }
        }
    }
    private bool isHand = true;
    public void Init()
    {
        // Init runs on every reuse from the pool, so the countdown and transform start fresh each
        // time.
        time = 0;
        isTIme = true;
        isHand = true;
        transform.localEulerAngles = Vector3.zero;
        // The event placed at the end of "dakai" calls OpenBoxOnClick. That call is what hands
        // over the cart once the animation has played. Every box shares the clip, so the event
        // is added once, not at each reuse.
        animationClip = _animation.GetClip("dakai");
        AnimationEvent _event = new AnimationEvent();
        _event.functionName = "OpenBoxOnClick";
        _event.time = animationClip.length;
        if (!Array.Exists(animationClip.events, e => e.functionName == _event.functionName))
            animationClip.AddEvent(_event);
        InitAnimation();
        DoDaijiAnimation();
        TransformUtils.SetAllComponentItem<UIDepth>(transform, (uiDepth) =>
        {
            // Example: form order 3 and item order 2 give 32, so the box layers sort inside the
            // form's own band.
            uiDepth.InitOrderInLayer(MainUIForm.Current.orderInLayer * 10 + uiDepth.orderInLayer);
        });
        eff.gameObject.SetActive(false);
    }
    public void InitAnimation()
    {
        image1.color = _color;
        image2.color = _color;
        transform.localScale = Vector3.one;
        transform.rotation = Quaternion.identity;
        gameObject.SetActive(true);
        eff.SetActive(false);
    }
    public void BoxLuoXiaTween(Action action)
    {
        // Starts 300 units below the slot and slides up to it in 0.25 s. The callback runs after
        // it arrives.
        transform.localPosition = new Vector3(0, -300, 0.0f);
        Init();
        transform.DOLocalMove(Vector3.zero, 0.25f).OnComplete(() =>
        {
            if (action != null)
                action();
        });
    }
    public void DoDaijiAnimation()
    {
        _animation.Play("daiji");
    }
    public void DoDakaiAnimation(GameObject go = null)
    {
        if (boxtype == Boxtype.Rare)
        {
            // Example: max level 7 plus RareBoxLv 2 gives level 9. OpenBox is not called here.
            _lv = ArchiveManager.CarCurrentMaxLv + (int)GameControl.Instance.gameInfo.RareBoxLv;
            _pos = Pos;
            MainUIForm.Current.OpenUpCar(this);
            return;
        }
        OpenBox();
    }
    /// <summary>
    /// This is the only place that plays "dakai", and its end event is what hands over the cart.
    /// </summary>
    public void _DoDakaiAnimation()
    {
        eff.SetActive(true);
        _animation.Play("dakai");
    }

    /// <summary>
    /// 购买矿车开箱子
    /// </summary>
    /// <param name="lv"></param>
    public void Buy(int lv)
    {
        // The level comes from the caller, not from carLv.
        _lv = lv;
        _pos = Pos;
        _DoDakaiAnimation();
    }
    /// <summary>
    /// 开箱子
    /// </summary>
    void OpenBox()
    {
        // Stops the countdown so Update cannot open the box a second time.
        isTIme = false;
        if (boxtype != Boxtype.Rare)
        {
            GiveIsLvUp();
        }
        else
            ArchiveManager.RareBox = 0;
        _DoDakaiAnimation();
    }
    /// <summary>
    /// 箱子送的车是否升级
    /// </summary>
    void GiveIsLvUp()
    {
        if (boxtype == Boxtype.Give)
        {
            // Random.Range(0, 100) gives a whole number from 0 to 99. With LvUp1 at 0.3, only the
            // draws 0 to 29 pass, about 30%. The test against cars.Count keeps carLv + 1 within
            // the level table.
            if (UnityEngine.Random.Range(0, 100) / 100f < GameControl.Instance.gameInfo.LvUp1 && carLv < GameControl.Instance.cars.Count)
            {
                if (GuideManager.instance.IsGuiding)
                {
                    _lv = carLv;
                    _pos = Pos;
                    return;
                }
                _lv = carLv + 1;
                _pos = Pos;
                return;
            }
            else
            {
                _lv = carLv;
                _pos = Pos;
                return;
            }
        }
        else
        {
            _lv = carLv;
            _pos = Pos;
        }
    }
    /// <summary>
    /// Stopping the animation and hiding the effect comes before the box goes back to the pool,
    /// hidden.
    /// </summary>
    private void OpenBoxOnClick()
    {
        eff.SetActive(false);
        _animation.Stop();
        Singleton<HarvesterManager>.Instance.BuyTramcar(_lv, _pos);
        TimePropManager.Instance.AddCar(_lv);
        Des();
    }
    /// <summary>
    /// 销毁
    /// </summary>
    public void Des()
    {
        isTIme = false;
        BoxControl.Instance.EnteringPool(this.gameObject);
    }
}
