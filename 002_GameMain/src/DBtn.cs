/*
 * Shows, once at start, the diamond cost of entry id in GameControl.buttonInfos.
 */
using UnityEngine;
using UnityEngine.UI;

public class DBtn : MonoBehaviour
{
    public int id;
    public Text text;
    // Use this for initialization
    void Start()
    {
        text.text = GameControl.Instance.buttonInfos[id].diamonds.ToString();
    }
}
