// Stand-in for UnityEngine.UI.Image (Unity UI): keeps its sprite, fill amount and colour; nothing
// is drawn.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        private float fill = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }
}
