using strange.extensions.injector.api;
using UnityEngine;

/// <summary>
/// Subclasses register their bindings on the shared cross-context injector when OnBinding is
/// called.
/// </summary>
public abstract class BaseOptions : MonoBehaviour
{
    public abstract void OnBinding(ICrossContextInjectionBinder injectionBinder);
}
