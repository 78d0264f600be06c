/*
 * A framework component whose only work is the base Awake. Every Unity callback it declares is
 * empty.
 */
using GameFramework.Network;
using UnityEngine;
using UnityGameFramework.Runtime;

public class ILRuntimeComponent : GameFrameworkComponent
{
	protected override void Awake()
	{
		base.Awake();

	}
	private void OnEnable()
	{
	}

	private void Start()
    {
    }

	private void OnDisable()
	{
	}
	private void OnDestroy()
	{
	}
	
	private void OnApplicationPause(bool pause)
	{
	}
	private void OnApplicationFocus(bool focus)
	{
	}

	private void OnApplicationQuit()
	{
	}

	private void Update()
	{
	}

	private void LateUpdate()
	{
	}

	private void FixedUpdate()
	{
	}
}
