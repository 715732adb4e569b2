using UnityEngine;

/// <summary>
/// View for the button which opens a upgrade player popup
/// </summary>
public class UpgradePlayerButtonView : BaseButtonView
{
    #region References

    /// <summary>
    /// The associated icon when player can be unlocked
    /// </summary>
    [Header("Upgrade Button References")]
    [SerializeField]
    private GameObject upgradeUnlockedIcon;
    #endregion

    #region Main methods

    /// <summary>
    /// The badge is shown only while isUnlocked is true and hidden otherwise.
    /// </summary>
    public void SetUnlockedButtonState(bool isUnlocked)
    {
        upgradeUnlockedIcon.SetActive(isUnlocked);
    }
    #endregion
}
