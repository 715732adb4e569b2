// Stand-in for UnityEngine.UI: Selectable, the base of interactive UI (interactable, honouring parent CanvasGroups).
namespace UnityEngine.UI
{
    public class Selectable : EventSystems.UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;
        public bool interactable
        {
            get => m_Interactable;
            set => m_Interactable = value;
        }

        /// <summary>Interactable itself and allowed by every CanvasGroup above it.</summary>
        public virtual bool IsInteractable() =>
            m_Interactable && (transform == null || CanvasGroup.GroupsAllowInteraction(transform));

        protected override void OnEnable() { }
        protected override void Start() { }
        protected override void OnDisable() { }
        protected override void OnDestroy() { }
        protected override void OnCanvasGroupChanged() { }
    }
}
