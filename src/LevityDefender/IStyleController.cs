namespace LevityDefender
{
    /// <summary>
    /// Prepares the UI text style sheets when the context launches.
    /// </summary>
    public interface IStyleController
    {
        void InitStyleSheets();
    }
}
