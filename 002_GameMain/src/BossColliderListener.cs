/*
 * Turns player bullet collisions on one boss body part into damage. Each trigger with a player
 * bullet destroys the bullet and grades its BulletEffect.m_fireValue by the player's boss type. It
 * then reports 6, 3 or 2 damage through ActionOnHit, with a matching score tip.
 */
using System;
using UnityEngine;

public class BossColliderListener : MonoBehaviour
{
	public Action<GameObject, int> ActionOnHit;

	public BossBehaviour m_boss;

	private void Awake()
	{
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("PlayerWeapon_0_Bullet"))
		{
			Destroy(other.gameObject);
			var effect = other.GetComponent<BulletEffect>();

			switch (GameMain.PlayerController.Instance.m_bossType)
			{
				case GameWinUIForm.BossType.One:
					
					// Graded against the allowed limit and twice it: with a limit of 10, values
					// below 10 deal 6, below 20 deal 3, and others deal 2.
					if (effect.m_fireValue < GameMain.PlayerController.Instance.m_limitAllowAngle)
					{
						ActionOnHit.Invoke(gameObject, 6);
						BossBattleAttackScore.Instance.ShowPrefectTip();
					}
					else if (effect.m_fireValue < GameMain.PlayerController.Instance.m_limitAllowAngle * 2f)
					{
						ActionOnHit.Invoke(gameObject, 3);
						BossBattleAttackScore.Instance.ShowGreatTip();
					}
					else
					{
						ActionOnHit.Invoke(gameObject, 2);
						BossBattleAttackScore.Instance.ShowNiceTip();
					}
					break;
				
				case GameWinUIForm.BossType.Three:
					// Graded by distance from 1: within 0.05 deals 6 and within 0.1 deals 3. Boss
					// types other than One and Three deal no damage.
					if (Mathf.Abs(1 - effect.m_fireValue) < 0.05f)
					{
						ActionOnHit.Invoke(gameObject, 6);
						BossBattleAttackScore.Instance.ShowPrefectTip();
					}
					else if (Mathf.Abs(1 - effect.m_fireValue) < 0.1f)
					{
						ActionOnHit.Invoke(gameObject, 3);
						BossBattleAttackScore.Instance.ShowGreatTip();
					}
					else
					{
						ActionOnHit.Invoke(gameObject, 2);
						BossBattleAttackScore.Instance.ShowNiceTip();
					}
					break;
			}
		}
	}
}
