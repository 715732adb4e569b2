using MoreMountains.NiceVibrations;

public class HapticManager
{
	/// <summary>
	/// The Nice Vibrations HapticTypes value selects the vibration preset.
	/// </summary>
	public void Vibrate(HapticTypes hapticType)
	{
	}
}
