/*
 * Serializable record for an Audience Network rewarded video and its ID strings. The copy
 * constructor copies all five fields, so both instances refer to the same ad object.
 */
using UnityEngine;
using System;
using AudienceNetwork;

[System.Serializable]
public class FaceBookRewardVideoAdmobData
{
	public RewardedVideoAd Admob;
	public string ID;
	public string UserID;
	public string RewardID;
	public string Label;

	public FaceBookRewardVideoAdmobData(FaceBookRewardVideoAdmobData fb)
    {
		Admob = fb.Admob;
		ID = fb.ID;
		UserID = fb.UserID;
		RewardID = fb.RewardID;
		Label = fb.Label;
	}

	public FaceBookRewardVideoAdmobData()
    {
	}
}
