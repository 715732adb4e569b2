namespace LevityDefender
{
    /// <summary>
    /// Made and bound by the context before the skins services. The texts here use no style sheet
    /// (plain TextMeshPro text), so there is none to load.
    /// </summary>
    public class StyleController : IStyleController
    {
        public void InitStyleSheets()
        {
        }
    }
}
