/*
 * Pause popup view that pauses on Show and fades in, and unpauses on Continue.
 */
using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Pause popup. Show pauses the game and fades it in, and Continue unpauses the game and hides it.
/// </summary>
public class PausePopupView : BaseView
{
    #region Variables
    [Header("References")]
    [SerializeField] private CanvasGroup popupBody;
    [SerializeField]
    [Space]
    private Button continueButton;

    [Header("Animation Options")]
    [SerializeField] private float fadingTime;

    [Inject] public SetPauseGameSignal SetPauseGameSignal { get; set; }
    #endregion

    #region Methods

    public void Init()
    {
        continueButton.onClick.AddListener(() =>
        {
            // Unpausing comes before Hide, and Hide only deactivates the object with no fade-out.
            SetPauseGameSignal.Dispatch(false);
            Hide();
        });
       
        
    }

    public void Show()
    {
        gameObject.SetActive(true);
        SetPauseGameSignal.Dispatch(true);

        popupBody.alpha = 0.0f;
        // SetUpdate(true) runs the fade independent of Unity's time scale, so it still advances if
        // pausing sets the time scale to zero.
        popupBody.DOFade(1, fadingTime).SetUpdate(true);

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    #endregion
}
