public enum CampStatsType
{
    /// <summary>
    /// Value 0, also the default for unassigned fields.
    /// </summary>
    HitPoints,
    Damage,
}
