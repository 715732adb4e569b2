// Stand-in for Nice Vibrations (MoreMountains.NiceVibrations): a device, so a haptic is not played but logged and
// recorded in PlayedHaptics, in order.
using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    /// <summary>The haptic presets of Nice Vibrations.</summary>
    public enum HapticTypes
    {
        Selection,
        Success,
        Warning,
        Failure,
        LightImpact,
        MediumImpact,
        HeavyImpact,
        RigidImpact,
        SoftImpact,
        None,
    }

    public static class MMVibrationManager
    {
        /// <summary>Every haptic played so far.</summary>
        public static readonly List<HapticTypes> PlayedHaptics = new List<HapticTypes>();

        public static void Haptic(HapticTypes type)
        {
            if (type == HapticTypes.None)
            {
                return;
            }

            PlayedHaptics.Add(type);
            Debug.Log("NiceVibrations: haptic " + type);
        }
    }
}
