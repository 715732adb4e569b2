using strange.extensions.injector.api;
using UnityEngine;

/// <summary>
/// An options component; OptionsRoot.BindOptions binds each by its own type. Nothing calls
/// OnBinding.
/// </summary>
public abstract class BaseOptions : MonoBehaviour
{
    public abstract void OnBinding(ICrossContextInjectionBinder injectionBinder);
}
