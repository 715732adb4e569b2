/*
 * Returns fixed defaults through expression-bodied properties: every flag is false, every number
 * is 0 and LEVELS_CONFIG is null, so reading them never changes between calls.
 */
using System;
using RenteVio.HomaConsole;
using UnityEngine;
using Object = UnityEngine.Object;

public static class DVR
{
    public static bool INTERSTITIAL_BETWEEN_WAVES => false;
    public static bool INTERSTITIAL_COMPLETE => false;
    public static bool INTERSTITIAL_BASE_DEATH => false;
    public static bool INTERSTITIAL_HERO_DEATH => false;
    public static int INTERSTITIAL_STATE_START => 0;
    public static int INTERSTITIAL_AFTER_RV => 0;
    public static int INTERSTITIAL_TIMER => 0;
    public static bool PROGRESS_BAR => false;
    public static int STARTERPACK_SHOWING_STATE => 0;
    public static string LEVELS_CONFIG => null;
}
