/*
 * Flies a boss missile through a turn point to a final point, steering part of the way each frame.
 * Moving the mouse over it destroys it as a catch. Any other destruction counts as a hit on the
 * player. OnMouseEnter sets m_onClicked before destroying the object, so OnDestroy can tell the
 * two cases apart.
 */
using System.Collections;
using UnityEngine;

public class Boss_0_Missile : MonoBehaviour
{
	/// <summary>
	/// 导弹飞行的最低速度
	/// </summary>
	public float m_minSpeed = 5;

	/// <summary>
	/// 导弹飞行的最高速度
	/// </summary>
	public float m_maxSpeed = 10;

	/// <summary>
	/// 导弹转向最低速度
	/// </summary>
	public float m_minTurnDamp = 4;

	/// <summary>
	/// 导弹转向最高速度
	/// </summary>
	public float m_maxTurnDamp = 7;
	
	/// <summary>
	/// 导弹当前飞行速度
	/// </summary>
	public float m_speed => Mathf.Lerp(m_minSpeed, m_maxSpeed, m_currentSpeedDamp);

	/// <summary>
	/// 导弹当前转向速度
	/// </summary>
	public float m_turnDamp => Mathf.Lerp(m_minTurnDamp, m_maxTurnDamp, m_currentTurnDamp);

	/// <summary>
	/// 发射导弹音效
	/// </summary>
	public AudioSource m_asFireMissile;

	/// <summary>
	/// 当前速度影响系数
	/// </summary>
	public float m_currentSpeedDamp;

	/// <summary>
	/// 当前转向速度影响系数
	/// </summary>
	public float m_currentTurnDamp;

	/// <summary>
	/// 转向中间点
	/// </summary>
	public Transform m_tfPoint_0;

	/// <summary>
	/// 最终点
	/// </summary>
	public Transform m_tfPoint_1;

	/// <summary>
	/// 出生点
	/// </summary>
	private Vector3 m_startPosition;

	/// <summary>
	/// Rotations before and after LookAt in one frame; blending them turns the missile only part of
	/// the way toward its target.
	/// </summary>
	private Quaternion m_cacheQ;

	private Quaternion m_resulteQ;

	/// <summary>
	/// 点中之后的特效
	/// </summary>
	public GameObject m_goEffect;

	public GameObject m_goEffect2;

	public bool m_onClicked;

	private void Awake()
	{
	}

	private void OnEnable()
	{
		if(ArchiveManager.Sound == 1)
		    m_asFireMissile.Play();
	}

	private void Start()
	{
		m_startPosition = transform.position;
		StartCoroutine("ExcuteMove");

		BossBattleUIForm.Current?.ShowMissileTip(gameObject);
	}

	private void OnDestroy()
	{
		// Skipped after a click. Otherwise it reports a missile hit to the battle UI and spawns
		// m_goEffect2 at the missile's last position.
		if (m_onClicked == false)
		{
			BossBattleUIForm.Current.OnHitMissile();
			var go = Instantiate(m_goEffect2);
			go.transform.position = transform.position;
			go.SetActive(true);
		}
	}

	private System.Collections.IEnumerator ExcuteMove()
	{
		// Detaching keeps the flight in world space, unaffected by whatever spawned the missile.
		transform.SetParent(null);
		float startTime = Time.time;
		// Each frame the missile moves m_speed times delta time along its facing, then turns by
		// factor m_turnDamp times delta time. With m_currentTurnDamp 0.5 the factor is Lerp(4, 7,
		// 0.5) = 5.5, so at 60 fps it turns about 9 percent of the remaining angle per frame.
		float distance = Vector3.Distance(transform.position, m_tfPoint_0.position);
		while (distance >= 0.5f)
		{
			transform.Translate(Vector3.forward.normalized * m_speed * Time.deltaTime, Space.Self);
			m_cacheQ = transform.rotation;
			transform.LookAt(m_tfPoint_0);
			m_resulteQ = transform.rotation;
			transform.rotation = Quaternion.Lerp(m_cacheQ, m_resulteQ, m_turnDamp * Time.deltaTime);
			distance = Vector3.Distance(transform.position, m_tfPoint_0.position);
			yield return 0;
		}

		startTime = Time.time;
		distance = Vector3.Distance(transform.position, m_tfPoint_1.position);
		// The first leg ends within 0.5 units of the turn point and this one within 0.2 of the
		// final point. Reaching it does not destroy the missile here.
		while (distance >= 0.2f)
		{
			transform.Translate(Vector3.forward.normalized * m_speed * Time.deltaTime, Space.Self);
			m_cacheQ = transform.rotation;
			transform.LookAt(m_tfPoint_1);
			m_resulteQ = transform.rotation;
			transform.rotation = Quaternion.Lerp(m_cacheQ, m_resulteQ, m_turnDamp * Time.deltaTime);
			distance = Vector3.Distance(transform.position, m_tfPoint_1.position);
			yield return 0;
		}

		yield return 0;
	}

	private void OnMouseEnter()
	{
		// Set before Destroy, which takes effect at the end of the frame, so OnDestroy sees the
		// click.
		m_onClicked = true;
		Destroy(gameObject);
		BossBattleUIForm.Current.StartPlayScoreAnimation();
		var go = Instantiate(m_goEffect);
		go.transform.position = transform.position;
		go.SetActive(true);
		GameMain.PlayerController.Instance.StartShowBossBattlePlayTip(true, true);
	}
}
