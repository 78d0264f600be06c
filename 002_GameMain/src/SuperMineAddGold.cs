/*
 * Moves its object from where it starts to the main UI's add-gold position over m_time seconds,
 * then destroys it half a second later.
 */
using System.Collections;
using UnityEngine;

public class SuperMineAddGold : MonoBehaviour
{
	public float m_time = 1f;

	public void Start()
	{
		StartCoroutine("Move");
	}

	private IEnumerator Move()
	{
		float percent = 0;
		float startTime = Time.time;
		Vector3 startPosition = transform.position;
		Vector3 targetPosition = MainUIForm.Current.m_tfAddGoldPosition.transform.position;
		while (percent <= 1)
		{
			// percent passes 1 on the first frame after m_time elapses. Vector3.Lerp clamps, so
			// that last step lands exactly on the target.
			percent = (Time.time - startTime) / m_time;
			transform.position = Vector3.Lerp(startPosition, targetPosition, percent);
			yield return 0;
		}

		Destroy(gameObject, 0.5f);
	}
}
