using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// UI animations shared by views.
/// </summary>
public static class UserInterfaceAnimationUtils
{
    /// <summary>
    /// Moves the flag icon of a new wave: the flag slider refills from empty over fillingTime.
    /// stageIndex is the zero-based stage the flag belongs to.
    /// </summary>
    public static Tweener AnimateFlagIcon(Slider flagSlider, float fillingTime, int stageIndex)
    {
        flagSlider.value = flagSlider.minValue;

        return flagSlider.DOValue(flagSlider.maxValue, fillingTime);
    }
}
