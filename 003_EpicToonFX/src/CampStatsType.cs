public enum CampStatsType
{
    /// <summary>
    /// This is the only stat, and its value 0 is also the default for unassigned fields.
    /// </summary>
    HitPoints,
}
