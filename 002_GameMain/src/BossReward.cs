/*
 * Holds one row of the boss reward table (a boss type, six reward and value pairs, and a Debris
 * value) and a lazily built shared list of those rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameMain;

[Serializable]
public class BossReward
{
	public double BossType;
	public double reward1;
	public double value1;
	public double reward2;
	public double value2;
	public double reward3;
	public double value3;
	public double reward4;
	public double value4;
	public double reward5;
	public double value5;
	public double reward6;
	public double value6;
	public double Debris;
	public BossReward (){}
}

[Serializable]
public class BossRewardList
{
	public List<BossReward> _BossRewardList;

	private static BossRewardList _inst;

	public static BossRewardList instance
	{
		get
		{
			if(_inst == null)
			{
				TextAsset textAsset = GameEntry.OtherData["BossReward"] as TextAsset;
				if(_inst == null)
				{
					_inst = new BossRewardList();
					_inst._BossRewardList = new List<BossReward>();
				}
				// The list is filled from the BossReward text asset on first access only; a
				// missing or empty asset leaves it empty, and the asset is not read again later.
				if(textAsset != null && !string.IsNullOrEmpty(textAsset.ToString()))
				{
					_inst._BossRewardList = JsonToObject.JsonToObject_ByJsonContent<BossReward>(textAsset.text);
				}
			}
			return _inst;
		}
	}
}
