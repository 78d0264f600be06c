/*
 * Serializable record pairing an Audience Network InterstitialAd with an ID and a label.
 */
using UnityEngine;
using System;
using AudienceNetwork;
[System.Serializable]
public class FaceBookInterstitialAdAdmobData
{
    public InterstitialAd Admob;
    public string ID;
    public string Label;
}
