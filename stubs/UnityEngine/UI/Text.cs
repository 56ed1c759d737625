// Stand-in for UnityEngine.UI.Text (Unity UI): keeps its text and colour; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        private string textValue = "";

        public virtual string text
        {
            get { return textValue; }
            set { textValue = value ?? ""; }
        }
    }
}
