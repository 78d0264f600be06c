/*
 * Plays the fragment effect: eff1 travels from startTF to endTF in 1.5 s, eff2 then appears at
 * endTF, and 1.5 s later Close hides the object and returns it to the fragment pool.
 */
using DG.Tweening;
using UnityEngine;
using System;
using UnityEngine.UI;

public class GetFragment : MonoBehaviour
{
    public GameObject eff1;
    public GameObject eff2;
    public Transform targetPos;
    public Transform m_tfStartPosition;
    public Transform m_tfEndPosition;

    public void Show()
    {

    }

    public void GetFragmentAnimation(Transform startTF,Transform endTF, Action endEvent = null)
    {       
        eff2.SetActive(false);
        transform.SetParent(MainUIForm.Current.transform);
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);

        eff1.transform.position = startTF.position;
        eff1.transform.DOMove(endTF.position, 1.5F).OnComplete(()=> {
            eff2.transform.position = endTF.position;
            eff2.SetActive(true);
            // Invoke looks Close up by name, so renaming that method stops the object from
            // returning to the pool.
            Invoke("Close", 1.5f);
        }).Restart();
    }

    private void Close()
    {
        gameObject.SetActive(false);
        GetAnimationManager.instance.GetFragmentList.Add(this);      
    }
}
