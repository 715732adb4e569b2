/*
 * Displays the stage win popup. Init turns the reward and no-thanks button clicks into signals,
 * InitStateValues fills the reward texts and marks the current state image, and Show then plays
 * the entrance animation that ends in the state color flash. Hide plays the exit animation and
 * deactivates the object only once it completes. The state images are indexed by
 * StatesManager.StatesFinished, so the array needs more entries than there are finished states.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Bralavio;
using strange.extensions.signal.impl;

public class StateWinPopupView : BaseView
{
    #region Signals
    public Signal OnRewardButtonClick { get; set; } = new Signal();
    public Signal OnNoThanksButtonClick { get; set; } = new Signal();
    #endregion

    #region Injects

    [Inject]
    public StatesManager StatesManager { get; set; }

    #endregion

    [SerializeField, Space]
    private Image[] statesImages;

    [SerializeField, Header("Animation Options")]
    private float fadingTime = 1f;

    [SerializeField]
    private float changeColorTime = 0.3f;

    [SerializeField]
    private int changeColorCycles = 4;

    [SerializeField]
    private Color winStateColor;

    [SerializeField]
    private Color intermediateColor;

    [SerializeField]
    private float noThanksDelay = 1f;

    [SerializeField, Header("References")]
    private CanvasGroup popupBody;

    [SerializeField]
    private CanvasGroup noThanksGroup;

    [SerializeField, Space]
    private Button noThanksButton;

    [SerializeField]
    public Button rewardButton;

    [SerializeField, Space]
    private TextMeshProUGUI rewardAmountText;

    [SerializeField]
    private TextMeshProUGUI adRewardAmountText;

    public void Init()
    {
        rewardButton.onClick.AddListener(() =>
        {
            OnRewardButtonClick.Dispatch();
        });

        noThanksButton.onClick.AddListener(() =>
        {
            OnNoThanksButtonClick.Dispatch();
        });
    }

    public void InitStateValues(IEnemyState state)
    {
        // Initialize cash reward value
        rewardAmountText.text = CurrencyUtils.GetCurrencyValueDisplayString(state.GetRewardAmount());

        // The ad reward is shown doubled: the product is computed in float and truncated to long,
        // so a reward of 150 displays 300.
        adRewardAmountText.text = CurrencyUtils.GetCurrencyValueDisplayString((long)(state.GetRewardAmount() * 2.0f), false);

        RefreshStateColors();
    }

    public void Show()
    {
        gameObject.SetActive(true);

        // Animate canvas body
        popupBody.transform.localScale = new Vector3(0, 1, 1);
        // Alpha is set to 0 at once so the fade starts from transparent, and the scale reset above
        // also restores the Y axis that Hide shrinks to 0.
        popupBody.DOFade(0, 0);
        popupBody.DOFade(1, fadingTime);
        popupBody.transform.DOScaleX(1, fadingTime).SetEase(Ease.OutBounce)
        .OnComplete(() => AnimateStateWin());
    }

    public void Hide()
    {
        popupBody.DOFade(0, fadingTime);

        // Disable object when popup dispaly fade cycle ends
        popupBody.transform.DOScaleY(0, fadingTime).SetEase(Ease.InBounce)
            .OnComplete(() => gameObject.SetActive(false));
    }

    private void RefreshStateColors()
    {
        // Restore colors
        foreach (Image image in statesImages)
        {
            image.color = Color.white;
        }

        // Re set color to last state
        Color colorToSet = StatesManager.CurrentStateCompletionProgress < 1 ? winStateColor : intermediateColor;
        // The image of the state in progress gets the win color while progress is below 1, and the
        // intermediate color once it reaches 1.
        statesImages[StatesManager.StatesFinished].color = colorToSet;
    }

    private void AnimateStateWin()
    {
        // Only animate when starting state, not when ending state
        if (StatesManager.CurrentStateCompletionProgress == 0)
        {
            // Flashes the previous state image, or image 0 when none is finished. With
            // StatesFinished 2, image 1 yoyos from intermediate toward the win color and image 2
            // toward intermediate. An even cycle count such as 4 ends each on its start color.
            int targetState = StatesManager.StatesFinished > 0 ? StatesManager.StatesFinished - 1 : StatesManager.StatesFinished;

            // Place in first state
            statesImages[targetState].color = intermediateColor;

            // Build and loop color sequence
            statesImages[targetState].DOColor(winStateColor, changeColorTime)
                .SetLoops(changeColorCycles, LoopType.Yoyo)
                .SetEase(Ease.InQuint);

            statesImages[StatesManager.StatesFinished].DOColor(intermediateColor, changeColorTime)
                 .SetLoops(changeColorCycles, LoopType.Yoyo)
                 .SetEase(Ease.InQuint);
        }
    }
}
