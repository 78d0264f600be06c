/*
 * Plays the coin fly-in: a burst of coin images spreads from the effect's centre and flies to the
 * coin position on the main form, pulsing the mineral text as each coin lands. The coin objects
 * are cloned once from the child named Image and kept in coins for reuse. When the chain for the
 * coin at index coinCount - 1 finishes, endEvent runs and the object hides itself and returns to
 * GetAnimationManager's coin pool.
 */
using UnityEngine;
using DG.Tweening;
using System;
using SUIFW;
public class GetCoin : MonoBehaviour
{
    public float randomX = 100f;
    public float randomY = 100f;
    public int coinCount = 10;
    public GameObject[] coins;
    public Transform eff;
    public void GetCoinAnimation(BaseUIForm parent, Action endEvent = null)
    {
        transform.SetParent(parent.transform);
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);
        Vector2 endPos = MainUIForm.Current.coinPos.position;
        // Clones are built only when coins is empty; an already filled array needs at least
        // coinCount entries, since the loop below indexes up to coinCount - 1.
        if (coins.Length == 0)
        {
            coins = new GameObject[coinCount];
            GameObject sourceCoin = transform.Find("Image").gameObject;
            for (int i = 0; i < coinCount; i++)
            {
                var g = GameObject.Instantiate(sourceCoin);
                g.transform.SetParent(this.transform);
                g.transform.localScale = Vector3.one;
                g.transform.localPosition = Vector3.zero;
                coins[i] = g;
            }
        }
        eff.gameObject.SetActive(false);
        this.eff.position = MainUIForm.Current.coinPos.position;
        // The effect's depth is the parent's orderInLayer plus the effect's own; for example, 30 +
        // 2 gives 32, so the effect draws above that form.
        eff.GetComponent<UIDepth>().InitOrderInLayer(parent.orderInLayer + eff.GetComponent<UIDepth>().orderInLayer);
        for (int i = 0; i < coinCount; i++)
        {
            // Copying i gives each callback its own coin index.
            var n = i;
            coins[n].transform.localPosition = Vector3.zero;
            coins[n].SetActive(true);
            Sequence sequence = DOTween.Sequence();
            Vector2 randVec = new Vector2(UnityEngine.Random.Range(-randomX, randomX), UnityEngine.Random.Range(-randomY, randomY));
            // Each coin spreads to a random local offset within ±randomX and ±randomY over 0.25 s;
            // its 1 s flight to endPos is inserted at a random 0.1–0.5 s, so it can start before
            // the spread ends and the coins land staggered.
            sequence.Append(coins[n].transform.DOLocalMove(randVec, 0.25f)).Insert(UnityEngine.Random.Range(0.1f, 0.5f), coins[n].transform.DOMove(endPos, 1f).OnComplete(() =>
            {
                coins[n].SetActive(false);
                eff.gameObject.SetActive(true);
                MainUIForm.Current.mineralText.transform.localScale = Vector3.one;
                // The text pulses 1 → 1.5 → 1 over 0.3 s; resetting the scale before and after
                // makes overlapping pulses end at normal size.
                MainUIForm.Current.mineralText.transform.DOScale(Vector3.one * 1.5f, 0.15f).OnComplete(() =>
                {
                    MainUIForm.Current.mineralText.transform.DOScale(Vector3.one, 0.15f).OnComplete(() =>
                    {
                        MainUIForm.Current.mineralText.transform.localScale = Vector3.one;
                        sequence.Kill(false);
                        if (n == coinCount - 1)
                        {
                            if (endEvent != null)
                            {
                                endEvent();
                            }
                            gameObject.SetActive(false);
                            GetAnimationManager.instance.getCoinList.Add(this);
                        }
                    });
                });
            }));
        }
        // The coin sound plays once per call, not once per coin.
        if (ArchiveManager.Sound == 1)
        {
            GameMain.GameEntry.Sound.PlaySound("Assets/GameMain/Sounds/AddCoin.mp3", "Sound");
        }
    }
}
