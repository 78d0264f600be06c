/*
 * Each time the object is enabled, it slides to local x 50 over time along cure, then calls
 * onTweenEnd if set.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using System;

public class CombineTween : MonoBehaviour
{
    public AnimationCurve cure;
    public float time = 0.5f;
    public System.Action onTweenEnd;
    private void OnEnable()
    {
        transform.DOLocalMove(new Vector3(50, 0, 0), time).SetEase(cure).OnComplete(() =>
        {
            if (onTweenEnd != null) onTweenEnd();
        });
    }
}
