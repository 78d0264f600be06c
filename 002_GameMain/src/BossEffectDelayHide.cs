/*
 * Destroys its object m_delay seconds after Start.
 */
using UnityEngine;

public class BossEffectDelayHide : MonoBehaviour
{

	/// <summary>
	/// 当前出生效果持续时间，超过这个时间之后这个特效自动消失
	/// </summary>
	public float m_delay = 1f;

	public void Start()
	{
		Destroy(gameObject, m_delay);
	}
}
