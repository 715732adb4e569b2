using System.Collections.Generic;
using strange.extensions.injector.api;
using UnityEngine;

/// <summary>
/// Holds option components that BindOptions maps
/// into injection.
/// </summary>
public class OptionsRoot : MonoBehaviour
{
    [Header("Options")] [SerializeField] List<BaseOptions> options;

    /// <summary>
    /// The common options among those held here; null when none is.
    /// </summary>
    public CommonOptions CommonOptions => options.Find(option => option is CommonOptions) as CommonOptions;

    public void BindOptions(ICrossContextInjectionBinder injectionBinder)
    {
        foreach (BaseOptions option in options)
        {
            // Keyed by the concrete runtime type, so consumers inject the subclass, not
            // BaseOptions.
            injectionBinder.Bind(option.GetType()).To(option);
        }
    }

    public void CollectOptions()
    {
        // Replaces any list set in the Inspector rather than appending to it.
        options = new List<BaseOptions>();

        // Skips inactive children, and includes components on this object itself.
        BaseOptions[] items = GetComponentsInChildren<BaseOptions>();

        foreach (var item in items)
        {
            options.Add(item);
        }
    }
}
