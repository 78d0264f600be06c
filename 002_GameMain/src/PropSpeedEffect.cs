/*
 * Holds the shared m_enable flag true from enable until the object destroys itself one second
 * later.
 */
using UnityEngine;

public class PropSpeedEffect : MonoBehaviour
{

	public static bool m_enable;
	private void OnEnable()
	{
		m_enable = true;
		Destroy(gameObject,1);
	}

	private void OnDestroy()
	{
		m_enable = false;
	}
}
