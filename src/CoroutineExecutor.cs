/*
 * Lets plain injected classes run Unity coroutines by starting them on the first MonoBehaviour
 * found on the injected context view, so that view must be injected before StartCoroutine is
 * called.
 */
using System.Collections;
using strange.extensions.context.api;
using UnityEngine;

public class CoroutineExecutor
{
    [Inject(ContextKeys.CONTEXT_VIEW)]
    public GameObject ContextView { get => contextView; set => contextView = value; }

    /// <summary>
    /// The context view's MonoBehaviour that runs the coroutines.
    /// </summary>
    public MonoBehaviour Executor => contextView.GetComponent<MonoBehaviour>();

    private GameObject contextView;

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        return Executor.StartCoroutine(routine);
    }
}
