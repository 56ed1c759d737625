// Stand-in for UnityEngine.UI.ScrollRect (Unity UI): a content object to hold the items and a
// horizontal scrollbar whose value is the horizontal scroll position; nothing moves by itself.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        private RectTransform contentTransform;
        private Scrollbar horizontalBar;

        // The scene's content and scrollbar are children of the scroll view.
        public RectTransform content
        {
            get
            {
                if (contentTransform == null) contentTransform = (RectTransform)NewChild("Content").transform;
                return contentTransform;
            }
            set { contentTransform = value; }
        }

        public Scrollbar horizontalScrollbar
        {
            get
            {
                if (horizontalBar == null) horizontalBar = NewChild("Scrollbar Horizontal").AddComponent<Scrollbar>();
                return horizontalBar;
            }
            set { horizontalBar = value; }
        }

        public float horizontalNormalizedPosition
        {
            get { return horizontalScrollbar.value; }
            set { horizontalScrollbar.value = value; }
        }

        private GameObject NewChild(string childName)
        {
            var child = new GameObject(childName);
            child.transform.SetParent(transform, false);
            return child;
        }
    }
}
