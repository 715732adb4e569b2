using strange.extensions.context.impl;
using UnityEngine;

/// <summary>
/// Injects objects the context did not make, such as plain helpers created by scene objects.
/// </summary>
public static class Injector
{
    /// <summary>
    /// Fills the target's [Inject] properties from the running context's bindings, then runs its
    /// [PostConstruct] methods; the context is the one the scene's context view holds.
    /// </summary>
    public static void SmartInject(object target)
    {
        var contextView = Object.FindObjectOfType<ContextView>();
        var context = (MVCSContext)contextView.context;

        context.injectionBinder.injector.Inject(target);
    }
}
