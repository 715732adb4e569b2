// Stand-in for UnityEngine.EventSystems: UIBehaviour, the base of the UI components, with its overridable messages.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }

        /// <summary>True while the component is enabled and its GameObject active in the hierarchy.</summary>
        public virtual bool IsActive() => isActiveAndEnabled;

        /// <summary>Sent when a CanvasGroup on this object or a parent changes.</summary>
        protected virtual void OnCanvasGroupChanged() { }

        internal void SendCanvasGroupChanged() => OnCanvasGroupChanged();
    }
}
