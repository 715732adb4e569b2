// Stand-in for UnityEngine.EventSystems: EventSystem (current, RaycastAll) with no raycasters to ask.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

        /// <summary>The first enabled EventSystem, or null when the scene has none.</summary>
        public static EventSystem current
        {
            get
            {
                s_EventSystems.RemoveAll(e => e.isDestroyed);
                return s_EventSystems.Count > 0 ? s_EventSystems[0] : null;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            s_EventSystems.Add(this);
        }

        protected override void OnDisable()
        {
            s_EventSystems.Remove(this);
            base.OnDisable();
        }

        /// <summary>
        /// Fills <paramref name="raycastResults"/> with the UI hit under the pointer. Hits come from the
        /// scene's raycaster modules, which draw on a renderer that this host does not have, so the list
        /// is left empty (it is cleared first, as in Unity).
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
        }
    }
}
