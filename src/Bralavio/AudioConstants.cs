namespace Bralavio
{
    /// <summary>
    /// Names of the sounds AudioManager plays, grouped by where they are heard.
    /// </summary>
    public static class AudioConstants
    {
        public static class UI
        {
            public const string BUTTON_CLICK = "button_click";
        }
    }
}
