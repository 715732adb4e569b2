namespace Variables
{
    /// <summary>
    /// Names of the physics layers the game switches objects between; each must exist in the
    /// project's layer table.
    /// </summary>
    public static class Layers
    {
        public const string Default = "Default";
        public const string Enemy = "Enemies";
    }
}
