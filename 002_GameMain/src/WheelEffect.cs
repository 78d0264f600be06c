/*
 * Fades every child SpriteRenderer from opaque to clear over m_fadeTime seconds. StartPlayEffect
 * restarts the fade from full alpha.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WheelEffect : MonoBehaviour
{
	/// <summary>
	/// 渐隐所需时间
	/// </summary>
	public float m_fadeTime = 1.5f;

	public SpriteRenderer[] m_spriteRs;

	private void Awake()
	{
		// Collected once at wake with one slot per child; a child without a SpriteRenderer leaves
		// a null slot.
		m_spriteRs = new SpriteRenderer[transform.childCount];
		for (int i = 0; i < transform.childCount; i++)
		{
			m_spriteRs[i] = transform.GetChild(i).GetComponent<SpriteRenderer>();

		}

	}

	public void StartPlayEffect()
	{
		StopCoroutine("ExcuteFade");
		StartCoroutine("ExcuteFade");
	}

	System.Collections.IEnumerator ExcuteFade()
	{
		float startTime = Time.time;
		float percent = 0;
		// Every child takes the first sprite's colour so only alpha changes, and the setup lines
		// need at least two children.
		Color colorTemp = m_spriteRs[0].color;
		colorTemp.a = 1;
		m_spriteRs[0].color = colorTemp;
		m_spriteRs[1].color = colorTemp;
		while (percent <= 1)
		{
			percent = (Time.time - startTime) / m_fadeTime;
			// At 0.75 s of a 1.5 s fade, alpha is 0.5.
			colorTemp.a = Mathf.Lerp(1,0, percent);
			for (int i = 0; i < m_spriteRs.Length; i++)
			{
				m_spriteRs[i].color = colorTemp;

			}
			yield return 0;
		}
	}
}
