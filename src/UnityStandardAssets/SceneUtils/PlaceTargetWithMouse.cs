using UnityEngine;

namespace UnityStandardAssets.SceneUtils
{
    public class PlaceTargetWithMouse : MonoBehaviour
    {
        public GameObject setTargetOn;				// GameObject to message the new target (this transform) to.
        public float surfaceOffset = 1.5f;	// distance from detected surface to place the target.

        /// <summary>
        /// Acts only on the frame the left button goes down; a click that hits no collider leaves
        /// the target where it was.
        /// </summary>
        private void Update()
        {
            // if we have a positional click
            if (Input.GetMouseButtonDown(0))
            {
                // fire ray
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // if we hit something
                if (Physics.Raycast(ray, out hit))
                {
                    // place at that point, plus out from the normal by the offset.
                    transform.position = hit.point + hit.normal*surfaceOffset;

                    if (setTargetOn != null)
                    {
                        // SendMessage calls SetTarget on any script of that object and passes this
                        // transform as the new target.
                        setTargetOn.SendMessage("SetTarget", transform);
                    }
                }
            }

        }
    }
}
