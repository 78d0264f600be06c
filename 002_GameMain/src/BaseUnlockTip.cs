/*
 * Each time it is enabled, slides the tip in from x = -800 to its parent's origin over 0.3 s, and
 * puts it back at the origin when disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseUnlockTip : MonoBehaviour
{
	void OnEnable()
	{
	    transform.localPosition=Vector3.zero;
	    StartCoroutine("StartPlayMoveAnimation");
	}

    void OnDisable ()
    {
        transform.localPosition = Vector3.zero;
    }

    private IEnumerator StartPlayMoveAnimation()
    {
        float percent = 0;
        float startTime = Time.time;
        // 默认到位的动画  自动滑动
        Vector3 startPosition =new Vector3(-800,0,0);
        // percent passes 1 on the last frame, and Lerp clamps it, so the tip ends exactly at the
        // origin.
        while (percent <= 1f)
        {
            percent = (Time.time - startTime) / 0.3f;
            transform.localPosition = Vector3.Lerp(startPosition,Vector3.zero, percent);
            yield return 0;
        }
    }

}
