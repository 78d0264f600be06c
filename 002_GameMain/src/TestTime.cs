/*
 * Logs each frame, as an error, the time remaining until ten seconds after Awake.
 */
using System;
using UnityEngine;

public class TestTime : MonoBehaviour
{
    public DateTime dt;
    private void Awake()
    {
        dt = DateTime.Now.AddSeconds(10);
    }

    private void Update()
    {
        
        Debug.LogError((dt-DateTime.Now).ToString());
    }
}
