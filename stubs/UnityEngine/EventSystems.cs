// Stand-in for UnityEngine.EventSystems: a raycast that hits every active UI graphic whose
// rectangle (position and sizeDelta) holds the pointer, topmost first.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        private static EventSystem _current;
        public static EventSystem current { get { return _current ?? (_current = new EventSystem()); } }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (GameObject go in Engine.Live.Where(g => g.activeInHierarchy && g.GetComponent<UI.Graphic>() != null).Reverse())
            {
                var rect = (RectTransform)go.transform;
                Vector2 d = (Vector2)rect.position - eventData.position;
                // Treats the position as the rectangle's center and ignores pivot, scale and each
                // graphic's raycastTarget flag, all of which Unity's raycaster honours.
                if (System.Math.Abs(d.x) <= rect.sizeDelta.x / 2 && System.Math.Abs(d.y) <= rect.sizeDelta.y / 2)
                    raycastResults.Add(new RaycastResult { gameObject = go });
            }
        }
    }

    public class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
