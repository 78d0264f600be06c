/*
 * Switches the first child on or off to match the boost state. It follows each CarEffectEvent that
 * BaseSystem fires and, whenever the object is enabled, matches ThreeIncome alone.
 */
using GameFramework.Event;
using UnityEngine;

public class CarEffect : MonoBehaviour
{
	private void Awake()
	{
		GameMain.GameEntry.Event.Subscribe(GameMain.CarEffectEvent.EventId, OnChangedCarEffectStatus);
	}

	private void OnEnable()
	{
		transform.GetChild(0).gameObject.SetActive(GameMain.GameEntry.OtherData.ThreeIncome);
	}

	private void OnDestroy()
	{
		GameMain.GameEntry.Event.Unsubscribe(GameMain.CarEffectEvent.EventId, OnChangedCarEffectStatus);
	}

	public void OnChangedCarEffectStatus(object sender, GameEventArgs e)
	{
		GameMain.CarEffectEvent carEffectEvent = (GameMain.CarEffectEvent)e;
		if (carEffectEvent != null)
		{
			transform.GetChild(0).gameObject.SetActive(carEffectEvent.Open);
		}
	}
}
