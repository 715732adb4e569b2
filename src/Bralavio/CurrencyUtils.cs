using System;
using UnityEngine;

namespace Bralavio
{
    /// <summary>
    /// Currency helpers for the UI: amounts as the player reads them, and cash rewards credited to
    /// the coins through the game's CurrencyManager (reached through StrangeIoCBridge).
    /// </summary>
    public static class CurrencyUtils
    {
        private static readonly string[] Suffixes = { "", "K", "M", "B", "T" };

        /// <summary>
        /// Abbreviated, e.g. 1500 gives "1.5K"; otherwise the whole amount with group separators,
        /// e.g. "1,500".
        /// </summary>
        public static string GetCurrencyValueDisplayString(long value, bool abbreviate = true)
        {
            if (!abbreviate || Math.Abs(value) < 1000)
                return value.ToString("N0");

            double shown = value;
            int suffix = 0;
            while (Math.Abs(shown) >= 1000 && suffix < Suffixes.Length - 1)
            {
                shown /= 1000;
                suffix++;
            }
            return shown.ToString("0.#") + Suffixes[suffix];
        }

        /// <summary>
        /// Credits the amount to the coins (saved and announced, so the coin labels show it) and
        /// then calls onComplete. position is where the reward is shown from.
        /// </summary>
        public static void AddCashAndShowReward(long amount, Vector3 position, Action onComplete)
        {
            var currency = StrangeIoCBridge.Instance.CurrencyManager.GetCurrency(CurrencyType.Coins);
            Debug.Log($"CurrencyUtils: reward {GetCurrencyValueDisplayString(amount, false)} shown at {position}");
            currency.IncreaseAmount((int)amount, (int)IncreaseCurrencyOrigins.RewardedVideo);
            onComplete?.Invoke();
        }
    }
}
