/*
 * Loads boss battle settings from a tab-separated text table into a static list. It picks the row
 * for a boss type and stores it as CurrentData for other code to read. The table is parsed by the
 * first GetBossConfig call that finds the list empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BossConfigData
{
	[Header("Boss类型")]
	public int BossType;

	[Header("Boss血量")]
	public float BossHp = 24;

	[Header("Boss武器CD")]
	public float BossWeaponCD;

	[Header("玩家血量")]
	public float PlayerHP;

	[Header("玩家武器数量")]
	public int PlayerWeaponCount;

	[Header("玩家武器CD")]
	public float PlayerWeaponCD;

	[Header("玩家胜利条件")]
	public int PlayerWin;

	[Header("双倍奖励")]
	public int DoubleIncome;

	[Header("倒计时时间")]
	public float TimeCountDown;
}


public static class BossConfigs
{
	public static List<BossConfigData> BossConfigList = new List<BossConfigData>();

	public static BossConfigData CurrentData;

	public static void LoadBossConfig()
	{
		// Clearing first makes a reload replace the rows rather than append to them.
		BossConfigList.Clear();
		TextAsset textAsset = GameMain.GameEntry.OtherData["BossConfig"] as TextAsset;
		if (textAsset != null)
		{
			string[] lines = textAsset.text.Split('\n');
			// Starts at 1 to skip the header line. Rows with fewer than nine tab-separated columns
			// are skipped, while a row holding a number that fails to parse throws.
			for (int i = 1; i < lines.Length; i++)
			{
				String[] datas = lines[i].Split('\t');
				if (datas.Length >= 9)
				{
					BossConfigData data = new BossConfigData();
					// Columns in order: type, boss HP, boss weapon CD, player HP, weapon count,
					// weapon CD, win condition, double income, countdown.
					data.BossType = int.Parse(datas[0]);
					data.BossHp = float.Parse(datas[1]);
					data.BossWeaponCD = float.Parse(datas[2]);
					data.PlayerHP = float.Parse(datas[3]);
					data.PlayerWeaponCount =  int.Parse(datas[4]);
					data.PlayerWeaponCD = float.Parse(datas[5]);
					data.PlayerWin =  int.Parse(datas[6]);
					data.DoubleIncome = int.Parse(datas[7]);
					data.TimeCountDown = float.Parse(datas[8]);
					BossConfigList.Add(data);
				}
			}
		}
	}

	/// <summary>
	/// Maps BossType One, Two and Three to table types 1, 2 and 3; any other value maps to 0.
	/// Returns null when no row matches, and CurrentData is then left unchanged. The table is
	/// loaded on the first call.
	/// </summary>
	public static BossConfigData GetBossConfig(GameWinUIForm.BossType boss_type)
	{
		if (BossConfigList.Count == 0)
		{
			LoadBossConfig();
		}
		var type = 0;
		switch (boss_type)
		{
			case GameWinUIForm.BossType.One:
				type = 1;
				break;

			case GameWinUIForm.BossType.Two:
				type = 2;
				break;

			case GameWinUIForm.BossType.Three:
				type = 3;
				break;
		}

		// If the table lists a type twice, the first matching row wins.
		foreach (var data in BossConfigList)
		{
			if (data.BossType == type)
			{
				CurrentData = data;
				return CurrentData;
			}
		}

		return null;
	}
}
