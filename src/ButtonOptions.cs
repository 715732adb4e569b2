/*
 * Holds an inspector-set scaling value and scaling time as read-only properties; its binding hook
 * does nothing.
 */
using UnityEngine;

public class ButtonOptions : BaseOptions
{
	[Header("Options")] 
	[SerializeField] private float scalingValue;
	[SerializeField] private float scalingTime;

	public float ScalingValue => scalingValue;
	public float ScalingTime => scalingTime;
	public override void OnBinding(strange.extensions.injector.api.ICrossContextInjectionBinder injectionBinder)
	{
		
	}
}
