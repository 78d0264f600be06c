/*
 * Plays a UI sound through GameEntry.Sound whenever the pointer clicks this object, using the
 * SoundID that can be set per instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonSound : MonoBehaviour, IPointerClickHandler
{
    public int SoundID = 10001;
    public void OnPointerClick(PointerEventData eventData)
    {
        GameMain.SoundExtension.PlayUISound(GameMain.GameEntry.Sound, SoundID, null);
    }
}
