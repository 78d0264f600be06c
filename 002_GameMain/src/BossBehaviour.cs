/*
 * Runs one boss fight. On wake it loads the boss's hit points and attack cooldown from the config
 * table, then listens to each body part's hits and to the battle status event. A Start status
 * begins an attack loop and, if enabled, a loop that marks a random body part as the tip target.
 * Any other status stops all coroutines and hides the tip. Each hit lowers HP, updates the UI bar
 * and notifies OnHPChanged, and reaching zero plays the death sequence and fires End.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AnimationData
{
	[Header("动画名")]
	public string AnimationName;

	[Header("概率")]
	public float Rate;

	[Header("是否通过动画产生伤害？")]
	public bool Damage;

	[Header("延时多少秒产生伤害")]
	public float DelayDamage;
}
public class BossBehaviour : MonoBehaviour
{
	public static BossBehaviour Instance { get; private set; }

	public GameObject[] m_gos;

	public GameObject m_goDie;

	[Header("Boss类型")]
	public GameWinUIForm.BossType m_bossType;

	[Header("攻击概率")]
	public float m_battleRate;

	[Header("Boss当前血量")]
	public float m_currentHP;

	[Header("Boss总血量")]
	public float m_totalHP;

	[Header("CD时间")]
	public float m_cdTime;

	[Header("动画控制器")]
	public Animator m_animator;

	[Header("攻击动画数据")]
	public AnimationData[] m_attackData;

	[Header("身体部位")]
	public GameObject[] m_goBodys;

	[Header("启用攻击位置提示")]
	public bool m_enableTip;

	public AudioSource m_asOnHit;

	public AudioSource m_asAttack;

	public AudioSource m_asDeath;

	[Header("星球被击中时的左侧特效")]
	public GameObject[] m_prefabOnHitStarEffectLeft;

	[Header("星球被击中时的右侧特效")]
	public GameObject[] m_prefabOnHitStarEffectRight;

	public GameObject m_goKnifeEffect0;

	public GameObject m_goKnifeEffect1;

	private GameObject m_goCurrentTip;

	/// <summary>
	/// Receives true and the new HP while the boss survives a hit, and false and 0 when it dies.
	/// </summary>
	public Action<bool,float> OnHPChanged;

	protected void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}

		// The HP and CD read below come from BossConfigs.CurrentData, which this call sets when a
		// row for m_bossType exists.
		BossConfigs.GetBossConfig(m_bossType);
		m_currentHP = BossConfigs.CurrentData.BossHp;
		m_totalHP = m_currentHP;
		m_cdTime = BossConfigs.CurrentData.BossWeaponCD;
		for (int i = 0; i < m_goBodys.Length; i++)
		{
			// Every body part needs a BossColliderListener, and its hits arrive at the
			// OnHit(GameObject, int) overload.
			m_goBodys[i].GetComponent<BossColliderListener>().ActionOnHit += OnHit;
		}
		GameMain.GameEntry.Event.Subscribe(GameMain.BossBattleStatusEvent.EventId, OnBossBattleStatusChanged);
	}

	public void Start()
	{
	}

	void Update()
	{
	}

	protected void OnDestroy()
	{
		// Removes the handler so the event system no longer calls into a destroyed boss.
		GameMain.GameEntry.Event.Unsubscribe(GameMain.BossBattleStatusEvent.EventId, OnBossBattleStatusChanged);
	}

	public void Replay()
	{
	}

	/// <summary>
	/// Spawns copies of the star hit effects for the named side, each parented where its template
	/// sits and reset to local origin. The middle case uses the left templates and also resets
	/// scale. Unknown names do nothing.
	/// </summary>
	public void OnHit(string str)
	{
		switch (str)
		{
			case "OnHitMiddle":
				for (int i = 0; i < m_prefabOnHitStarEffectLeft.Length; i++)
				{
					var go = Instantiate(m_prefabOnHitStarEffectLeft[i]);
					go.transform.SetParent(m_prefabOnHitStarEffectLeft[i].transform.parent);
					go.transform.localPosition = Vector3.zero;
					go.transform.localRotation = Quaternion.identity;
					go.transform.localScale = Vector3.one;
					go.SetActive(true);
				}
				break;
			
			case "OnHitLeft":
				for (int i = 0; i < m_prefabOnHitStarEffectLeft.Length; i++)
				{
					var go = Instantiate(m_prefabOnHitStarEffectLeft[i]);
					go.transform.SetParent(m_prefabOnHitStarEffectLeft[i].transform.parent);
					go.transform.localPosition = Vector3.zero;
					go.transform.localRotation = Quaternion.identity;
					go.SetActive(true);
				}
				break;
			
			case "OnHitRight":
				for (int i = 0; i < m_prefabOnHitStarEffectRight.Length; i++)
				{
					var go = Instantiate(m_prefabOnHitStarEffectRight[i]);
					go.transform.SetParent(m_prefabOnHitStarEffectRight[i].transform.parent);
					go.transform.localPosition = Vector3.zero;
					go.transform.localRotation = Quaternion.identity;
					go.SetActive(true);
				}
				break;
			
		}
		
	}

	public void OnBossBattleStatusChanged(object sender, GameFramework.Event.GameEventArgs e)
	{
		var ne = (GameMain.BossBattleStatusEvent) e;
		if (ne != null)
		{
			if (ne.Status == GameMain.BossBattleStatus.Start)
			{
				// Started by name; StopAllCoroutines on a later non-Start status, or on death,
				// ends both loops.
				StartCoroutine("ExcuteBattle");
				if (m_enableTip)
				{
					StartCoroutine("TipPlayer");
				}
			}
			else
			{
				StopAllCoroutines();
				BossBattleUIForm.Current.HideTip();
			}
		}
	}

	public void OnHit(GameObject go, int damage = 1)
	{
		// Hits after time runs out, or once the boss is dead, are ignored.
		if (BossBattleUIForm.TimeOver || m_currentHP <= 0)
		{
			return;
		}

		m_currentHP -= damage;
		
		BossBattleUIForm.Current?.m_goBossHPBarEffect.SetActive(true);

		// Invoke finds DelayHideBossHPEffect by name, so renaming that method silently breaks the
		// hide.
		Invoke("DelayHideBossHPEffect", 2);
		
		if (ArchiveManager.Sound == 1)
		{
			m_asOnHit.Play();
		}
		
		if (m_currentHP <= 0)
		{
			m_currentHP = 0;
			OnHPChanged?.Invoke(false, m_currentHP);
			// Stopping everything first ends the attack loop, the tip loop and any slowdown before
			// the result sequence runs.
			StopAllCoroutines();
			StopCoroutine("DelayExcuteBattleResult");
			StartCoroutine("DelayExcuteBattleResult");
			if (ArchiveManager.Sound == 1)
			{
				m_asDeath.Play();
			}
		}
		else
		{
			OnHPChanged?.Invoke(true,m_currentHP);
		}

		// m_goCurrentTip is non-null only while TipPlayer has a part marked. A hit on that part
		// slows the animator to 0.6 for 3 to 6 seconds, and restarting by name extends the
		// slowdown rather than stacking it.
		if (go == m_goCurrentTip)
		{
			StopCoroutine("DelayResumeSpeed");
			StartCoroutine("DelayResumeSpeed");
		}

		// Fraction of HP left; for example, 18 of 24 gives 0.75.
		BossBattleUIForm.Current.SetBar1Data(m_currentHP/ m_totalHP);
	}

	public void DelayHideBossHPEffect()
	{
		BossBattleUIForm.Current?.m_goBossHPBarEffect.SetActive(false);
	}
	
	/// <summary>
	/// BossBattleUIForm.m_slHP.value与当前Current.m_currentHP不一定相同
	/// 因为血条动画是通过slider变化，后者变化一般会超前于前者
	/// 所以此处有对判断进行略微调整
	/// </summary>
	private System.Collections.IEnumerator DelayExcuteBattleResult()
	{
		yield return new WaitForSeconds(0.2f);
		for (int i = 0; i < m_gos.Length; i++)
		{
			m_gos[i].SetActive(false);
		}
		// After 0.2 s the live objects are hidden and the death object shown. Two seconds later
		// the hit sound is muted and the win is reported. The End status fired last also reaches
		// this component's own handler, which stops its coroutines and hides the tip.
		m_goDie.SetActive(true);
		yield return new WaitForSeconds(2f);
		m_asOnHit.volume = 0;
		MainUIForm.Current.OnWin(m_bossType, 1);
		GameMain.GameEntry.Event.Fire(this, new GameMain.BossBattleStatusEvent(GameMain.BossBattleStatus.End, this));
	}

	/// <summary>
	/// Every m_cdTime seconds the boss attacks with probability m_battleRate. One roll picks the
	/// first entry whose Rate exceeds it, so one attack runs per roll.
	/// </summary>
	private System.Collections.IEnumerator ExcuteBattle()
	{
		while (true)
		{
			yield return new WaitForSeconds(m_cdTime);
			// A failed attack roll just waits another m_cdTime.
			if (UnityEngine.Random.value < m_battleRate)
			{
				// With Rates 0.3 and 1.0, a roll of 0.5 skips the first entry and plays the
				// second; a roll at or above every Rate plays nothing.
				var rate = UnityEngine.Random.value;
				for (int i = 0; i < m_attackData.Length; i++)
				{
					if (rate < m_attackData[i].Rate)
					{
						m_animator.SetTrigger(m_attackData[i].AnimationName);
						// Knife effects spawn only when both templates are assigned, with each
						// copy placed under its template's parent.
						if (m_goKnifeEffect1 != null && m_goKnifeEffect0 != null)
						{
							var knifeEffect1 = Instantiate(m_goKnifeEffect1);
							knifeEffect1.transform.SetParent(m_goKnifeEffect1.transform.parent);
							knifeEffect1.transform.localPosition = Vector3.zero;
							knifeEffect1.transform.rotation = Quaternion.identity;
							knifeEffect1.SetActive(true);
							var knifeEffect0 = Instantiate(m_goKnifeEffect0);
							knifeEffect0.transform.SetParent(m_goKnifeEffect0.transform.parent);
							knifeEffect0.transform.localPosition = Vector3.zero;
							knifeEffect0.transform.rotation = Quaternion.identity;
							knifeEffect0.SetActive(true);
						}
						if (ArchiveManager.Sound == 1)
						{
							m_asAttack.Play();
						}
						if (m_attackData[i].Damage)
						{
							// Damage lands DelayDamage seconds after the trigger. Another 3 to 5
							// seconds then pass before the next cooldown starts, so attacks are at
							// least m_cdTime plus 3 seconds apart.
							yield return new WaitForSeconds(m_attackData[i].DelayDamage);
							GameMain.PlayerController.Instance?.OnHit(2);
						}

						yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 5f));
						break;
					}
				}
			}
		}
	}

	private System.Collections.IEnumerator TipPlayer()
	{
		while (true)
		{
			// About 60 percent of rounds mark a random body part for 5 to 10 seconds, and every
			// round ends with a 2-second pause.
			if (UnityEngine.Random.value > 0.4f)
			{
				var index = UnityEngine.Random.Range(0, m_goBodys.Length);
				m_goCurrentTip = m_goBodys[index];
				yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 10f));
				m_goCurrentTip = null;
			}

			yield return new WaitForSeconds(2f);
		}
	}

	private System.Collections.IEnumerator DelayResumeSpeed()
	{
		m_animator.speed = 0.6f;
		yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 6f));
		m_animator.speed = 1;
	}
}
