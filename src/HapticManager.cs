using MoreMountains.NiceVibrations;
using UnityEngine;

/// <summary>
/// Plays haptics through Nice Vibrations. Rapid repeats are throttled: a haptic asked for within
/// the given interval after the previous one is skipped.
/// </summary>
public class HapticManager
{
	private float lastHapticTime = float.NegativeInfinity;

	/// <summary>
	/// The Nice Vibrations HapticTypes value selects the vibration preset.
	/// </summary>
	public void Vibrate(HapticTypes hapticType)
	{
		MMVibrationManager.Haptic(hapticType);
		lastHapticTime = Time.unscaledTime;
	}

	/// <summary>
	/// Plays the haptic unless another one played less than minIntervalMs milliseconds ago.
	/// </summary>
	public void PlayHaptic(HapticTypes hapticType, int minIntervalMs)
	{
		TryVibrate(hapticType, minIntervalMs / 1000f);
	}

	/// <summary>
	/// A rumble, skipped when another haptic played less than minInterval seconds ago.
	/// </summary>
	public void OnRumble(HapticTypes rumble, float minInterval)
	{
		TryVibrate(rumble, minInterval);
	}

	/// <summary>
	/// The haptic of a collected currency.
	/// </summary>
	public void TryHaptic(CurrencyType currencyType)
	{
		switch (currencyType)
		{
			case CurrencyType.Coins:
				Vibrate(HapticTypes.Success);
				break;
		}
	}

	public void DoSuccessHaptic()
	{
		Vibrate(HapticTypes.Success);
	}

	private void TryVibrate(HapticTypes hapticType, float minInterval)
	{
		if (Time.unscaledTime - lastHapticTime < minInterval)
			return;

		Vibrate(hapticType);
	}
}
