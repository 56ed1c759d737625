// Stand-in for UnityEngine.UI.Graphic (Unity UI): the base of the visible UI components; nothing
// is drawn, the colour is kept.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private Color graphicColor = Color.white;

        public virtual Color color
        {
            get { return graphicColor; }
            set { graphicColor = value; }
        }

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }
}
