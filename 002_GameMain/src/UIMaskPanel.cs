/*
 * Clicking the mask closes the topmost UI form through the UI manager.
 */
using DG.Tweening;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

public class UIMaskPanel : MonoBehaviour
{
    private void Start()
    {
        UtilsUGUI.SetOnClick(gameObject, go => UIManager.GetInstance().CloseTopUI());
    }
}
