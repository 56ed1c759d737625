// Stand-in for UnityEngine.UI.Slider (Unity UI): the value is kept within 0 and maxValue.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        private float max = 1f;
        private float current;

        public float maxValue
        {
            get { return max; }
            set { max = value; Set(current); }
        }

        public float value
        {
            get { return current; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            current = Mathf.Clamp(input, 0f, max);
        }
    }
}
