using System;

/// <summary>
/// Tells scene objects outside the StrangeIoC context (the loading screen) when the context has
/// made its bindings and started.
/// </summary>
public static class ContextHolder
{
    public static event Action ContextReady;

    /// <summary>
    /// Called by the context once it has started.
    /// </summary>
    public static void SetContextReady()
    {
        ContextReady?.Invoke();
    }
}
