// Stand-in for Greyman's off-screen indicator (Greyman): an arrow object that, while its target is off the main
// camera's view, is shown at the screen edge (in screen pixels, as on an overlay canvas) pointing toward the target,
// and is hidden while the target is on screen.
using UnityEngine;

namespace Greyman
{
    public class OffScreenIndicator : MonoBehaviour
    {
        /// <summary>Share of the screen kept between the arrow and the screen's edge.</summary>
        [SerializeField]
        private float edgeMargin = 0.05f;

        private GameObject arrow;

        public void CreateObject()
        {
            if (arrow != null)
            {
                return;
            }

            arrow = new GameObject("OffScreenIndicatorArrow");
            arrow.transform.SetParent(transform);
            arrow.SetActive(false);
        }

        public void UpdateAsset(Transform target)
        {
            if (arrow == null)
            {
                return;
            }

            Camera camera = Camera.main;
            if (target == null || camera == null)
            {
                arrow.SetActive(false);
                return;
            }

            Vector3 viewport = camera.WorldToViewportPoint(target.position);
            bool behind = viewport.z < 0f;
            if (behind)
            {
                // Behind the camera the projection is mirrored.
                viewport.x = 1f - viewport.x;
                viewport.y = 1f - viewport.y;
            }

            bool onScreen = !behind && viewport.x >= 0f && viewport.x <= 1f && viewport.y >= 0f && viewport.y <= 1f;
            arrow.SetActive(!onScreen);
            if (onScreen)
            {
                return;
            }

            Vector2 direction = new Vector2(viewport.x - 0.5f, viewport.y - 0.5f);
            if (direction.x == 0f && direction.y == 0f)
            {
                direction = new Vector2(0f, -1f);
            }

            float scale = (0.5f - edgeMargin) / Mathf.Max(Mathf.Abs(direction.x), Mathf.Abs(direction.y));
            Vector2 edge = new Vector2(0.5f + direction.x * scale, 0.5f + direction.y * scale);
            arrow.transform.position = new Vector3(edge.x * Screen.width, edge.y * Screen.height, 0f);
            arrow.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
        }
    }
}
