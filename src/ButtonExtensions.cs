using UnityEngine.UI;

/// <summary>
/// Shortcuts for buttons that callers switch on and off by a condition.
/// </summary>
public static class ButtonExtensions
{
    /// <summary>
    /// A disabled button stays visible but cannot be pressed.
    /// </summary>
    public static void SetEnabled(this Button button, bool isEnabled)
    {
        button.interactable = isEnabled;
    }
}
