/*
 * Renders one entry of the cart catalogue list: mData holds a zero-based index and the label shows
 * level index+1. The entry shows the cart's sprite when the index is below the highest unlocked
 * level, otherwise the locked icon.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class IllustrationItemRender : DynamicInfinityItem
{

    private string path = "MyAtlas/Ui/harvester/";
    private string lockedIcon = "ui_shop_icon02";


    public Image carImage;
    public Text lvText;
    int id;
    int lv;
    // Use this for initialization
    void Start()
    {

    }

    protected override void OnRenderer()
    {
        base.OnRenderer();

        id = int.Parse(mData.ToString());


        if (id < GameControl.Instance.cars.Count-3)
        {
            lvText.text = "LV:" + (id + 4);
        }
        else
        {
            lvText.text = "";
        }
        lv = id + 1;
        lvText.text = "LV:" + lv;
        // With CarCurrentMaxLv 5, indexes 0 to 4 (levels 1 to 5) are shown unlocked and index 5 is
        // shown locked; carImage's first child is the overlay that is active only when the entry
        // is locked.
        if (id < ArchiveManager.CarCurrentMaxLv)
        {
            string assetName = GameMain.GameEntry.OtherData.GetAssetFromPath(path + lv);
            carImage.sprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData[assetName]);
            carImage.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            carImage.sprite = GameMain.GameEntry.OtherData.GetSpriteFromAsset(GameMain.GameEntry.OtherData[lockedIcon]);
            carImage.transform.GetChild(0).gameObject.SetActive(true);
        }

    }





}
