// Stand-in for UnityEngine: CanvasGroup (alpha, interactable, blocksRaycasts), telling the UI beneath it when it changes.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        private float _alpha = 1f;
        private bool _interactable = true;
        private bool _blocksRaycasts = true;
        private bool _ignoreParentGroups;

        /// <summary>Opacity of the group, kept in 0..1.</summary>
        public float alpha
        {
            get => _alpha;
            set { _alpha = Mathf.Clamp01(value); }
        }

        public bool interactable
        {
            get => _interactable;
            set { if (_interactable == value) return; _interactable = value; NotifyChildren(); }
        }

        public bool blocksRaycasts
        {
            get => _blocksRaycasts;
            set { if (_blocksRaycasts == value) return; _blocksRaycasts = value; NotifyChildren(); }
        }

        public bool ignoreParentGroups
        {
            get => _ignoreParentGroups;
            set { if (_ignoreParentGroups == value) return; _ignoreParentGroups = value; NotifyChildren(); }
        }

        private void NotifyChildren()
        {
            if (gameObject == null) return;
            foreach (UIBehaviour ui in gameObject.GetComponentsInChildren<UIBehaviour>(true))
                if (ui.isActiveAndEnabled) ui.SendCanvasGroupChanged();
        }

        /// <summary>Whether the groups on <paramref name="t"/> and its parents let its UI be used, as Unity decides
        /// it: every enabled group up to (and including) the first that ignores its parents must be interactable.</summary>
        internal static bool GroupsAllowInteraction(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                bool ignoreParents = false;
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    if (!group.enabled) continue;
                    if (!group.interactable) return false;
                    if (group.ignoreParentGroups) ignoreParents = true;
                }
                if (ignoreParents) return true;
            }
            return true;
        }
    }
}
