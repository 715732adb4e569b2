/// <summary>
/// The application's start as scene objects see it: the intro, the loading screen, ends once, and
/// attacks wait for it.
/// </summary>
public static class ApplicationContextView
{
    public static bool IsIntroFinished { get; private set; }

    /// <summary>
    /// Called by the loading screen when it is done.
    /// </summary>
    public static void FinishIntro()
    {
        IsIntroFinished = true;
    }
}
