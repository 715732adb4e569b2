using System;
using System.Collections;
using UnityEngine;

namespace TowerDefense.Game.GameScenes
{
    /// <summary>
    /// Runs an action later without a MonoBehaviour of the caller's own.
    /// </summary>
    public static class UniTaskHelpers
    {
        /// <summary>
        /// delay is in seconds of scaled time, so a paused game (timeScale 0) waits too.
        /// </summary>
        public static void ExecuteAfterDelay(Action action, float delay)
        {
            DG.Tweening.DOVirtual.DelayedCall(delay, () => action(), false);
        }
    }
}
