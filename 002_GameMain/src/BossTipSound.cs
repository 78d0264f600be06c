/*
 * Plays the boss tip clip on every enable, only when ArchiveManager.Sound equals 1.
 */
using UnityEngine;

public class BossTipSound : MonoBehaviour
{
    public AudioSource m_asBossTip;

    private void OnEnable()
    {
        if (ArchiveManager.Sound == 1)
        {
            m_asBossTip.Play();
        }
    }
}
