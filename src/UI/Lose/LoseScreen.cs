/*
 * Lose screen that publishes its most recently enabled instance, hides the listed UI objects each
 * time it is enabled, shows a coin amount when given one and reveals the next button once
 * OnFadeInComplete is called.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace UI.Lose
{
    public class LoseScreen : MonoBehaviour
    {
        private static LoseScreen _instance;

        [SerializeField] public GameObject[] hideUiOnEnable;
        [SerializeField] public TextMeshProUGUI coinAmountText;
        [SerializeField] public GameObject nextButton;

        /// <summary>
        /// Assigned in OnEnable and not cleared here, so it points at the last screen that was
        /// enabled.
        /// </summary>
        public static LoseScreen Instance => _instance;
        private void OnEnable()
        {
            _instance = this;
            HideUiOnEnable();

        }


        private void HideUiOnEnable()
        {
            foreach (var element in hideUiOnEnable)
            {
                element.SetActive(false);
            }
        }

        public void SetCoinAmount(int amount)
        {
            if (coinAmountText != null)
            {
                // A missing text reference makes this call do nothing instead of throwing.
                coinAmountText.text = amount.ToString();
            }
        }
        public void OnFadeInComplete()
        {
            ActivateNextButton();
        }
        private void ActivateNextButton()
        {
            if (nextButton != null)
            {
                nextButton.SetActive(true);
            }
        }
    }
}
