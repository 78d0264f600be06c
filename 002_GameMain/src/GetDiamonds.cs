/*
 * Diamond version of the coin fly-in. Diamond images cloned once from the child named Image spread
 * to random offsets, then fly to diamondPos on the main form, and each landing shows eff and
 * pulses diamondsText. After the chain for the diamond at index diamondCount - 1 ends, endEvent
 * runs and the object hides itself and goes back to GetAnimationManager's diamond pool.
 */
using System;
using DG.Tweening;
using UnityEngine;
public class GetDiamonds : MonoBehaviour
{
    public float randomX = 100f;
    public float randomY = 100f;
    public int diamondCount = 10;
    public GameObject[] diamonds;
    public Transform eff;
    public void GetDiamondsAnimation(SUIFW.BaseUIForm parent, Action endEvent = null)
    {
        transform.SetParent(parent.transform);
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);
        Vector2 endPos;
        // Clones are made only on first use; a prefilled array needs at least diamondCount
        // entries.
        if (diamonds.Length == 0)
        {
            diamonds = new GameObject[diamondCount];
            GameObject sourceDiamonds = transform.Find("Image").gameObject;
            for (int i = 0; i < diamondCount; i++)
            {
                var g = GameObject.Instantiate(sourceDiamonds);
                g.transform.SetParent(this.transform);
                g.transform.localScale = Vector3.one;
                g.transform.localPosition = Vector3.zero;
                diamonds[i] = g;
            }
        }
        eff.gameObject.SetActive(false);
        this.eff.position = MainUIForm.Current.diamondPos.position;
        // Depth is the parent's orderInLayer plus the effect's own, so the effect always draws
        // above the form it is attached to.
        eff.GetComponent<UIDepth>().InitOrderInLayer(parent.orderInLayer + eff.GetComponent<UIDepth>().orderInLayer);

        endPos = MainUIForm.Current.diamondPos.position;
        for (int i = 0; i < diamondCount; i++)
        {
            var n = i;
            diamonds[n].transform.localPosition = Vector3.zero;
            diamonds[n].SetActive(true);
            Sequence sequence = DOTween.Sequence();
          
            Vector2 randVec = new Vector2(UnityEngine.Random.Range(-randomX, randomX), UnityEngine.Random.Range(-randomY, randomY));
            // The 0.25 s spread and the 1 s flight overlap, because the flight is inserted at a
            // random 0.1–0.5 s into the sequence.
            sequence.Append(diamonds[n].transform.DOLocalMove(randVec, 0.25f)).Insert(UnityEngine.Random.Range(0.1f, 0.5f), diamonds[n].transform.DOMove(endPos, 1f).OnComplete(() =>
            {
                diamonds[n].SetActive(false);
                eff.gameObject.SetActive(true);
                MainUIForm.Current.diamondsText.transform.localScale = Vector3.one;
                MainUIForm.Current.diamondsText.transform.DOScale(Vector3.one * 1.5f, 0.15f).OnComplete(() =>
                {
                    MainUIForm.Current.diamondsText.transform.DOScale(Vector3.one, 0.15f).OnComplete(() =>
                    {
                        MainUIForm.Current.diamondsText.transform.localScale = Vector3.one;
                        // The diamond's sequence is killed only after its text pulse ends, which
                        // leaves the 1.5x scale-up and the return to 1 to run fully.
                        sequence.Kill(false);
                        if (n == diamondCount - 1)
                        {
                            if (endEvent != null)
                            {
                                endEvent();
                            }


                            gameObject.SetActive(false);
                            GetAnimationManager.instance.getDiamondList.Add(this);
                        }
                    });
                });
            }));
        }
        // The same coin sound file is used for diamonds, played once per call when sound is on.
        if (ArchiveManager.Sound == 1)
        {
            GameMain.GameEntry.Sound.PlaySound("Assets/GameMain/Sounds/AddCoin.mp3", "Sound");
        }
    }
}
