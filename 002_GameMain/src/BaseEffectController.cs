/*
 * Keeps a scene-wide controller for upgrade and star effects. Two methods switch objects on or off
 * directly. The three Show methods flash an object for three seconds through a coroutine that
 * hides it, waits a frame, shows it, waits, then hides it again. The hidden frame restarts the
 * effect even if it is already showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseEffectController : MonoBehaviour
{

	/// <summary>
	/// Set by the first instance to wake; later instances leave it unchanged.
	/// </summary>
	public static BaseEffectController Instance { get; private set; }

	public GameObject m_goEffect0;

	public GameObject m_goEffect1;

	public GameObject m_goEffect2;

	public GameObject[] m_goEffects;

	public GameObject[] m_goStar;


	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
	}

	public void ShowOrHideEffect0(bool value)
	{
		m_goEffect0.SetActive(value);
	}

	public void ShowOrHideStar(bool value, int count)
	{
		// All three stars are cleared first, so count picks how many from the start take value.
		// For example, count 2 with true shows stars 0 and 1 and leaves star 2 hidden.
		for (int i = 0; i < 3; i++)
		{
			m_goStar[i].SetActive(false);
		}

		for (int i = 0; i < count; i++)
		{
			m_goStar[i].SetActive(value);
		}
	}

	public void ShowBaseSkillUpgrade()
	{
		// Stopping by name first restarts the three-second flash from zero when called again
		// during it.
		StopCoroutine("ShowEffect1");
		StartCoroutine("ShowEffect1",m_goEffect1);
	}

	private IEnumerator ShowEffect1(GameObject go)
	{
		go.SetActive(false);
		yield return 0;
		go.SetActive(true);
		yield return new WaitForSeconds(3);
		go.SetActive(false);
	}

	public void ShowBaseUpgrade()
	{
		StopCoroutine("ShowEffect2");
		StartCoroutine("ShowEffect2", m_goEffect2);
	}

	private IEnumerator ShowEffect2(GameObject go)
	{
		go.SetActive(false);
		yield return 0;
		go.SetActive(true);
		yield return new WaitForSeconds(3);
		go.SetActive(false);
	}

	public void ShowUpgradeEffect(int index)
	{
		for (var i = 0; i < 3; i++)
		{
			m_goEffects[i].SetActive(false);
		}
		
		// Started without its name, so a later ShowBaseUpgrade, which stops "ShowEffect2" by name,
		// cannot stop it before its final hide.
		StartCoroutine(ShowEffect2(m_goEffects[index]));
	}
}
